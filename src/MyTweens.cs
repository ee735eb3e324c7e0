/*
 * Draws one textured IMGUI button from a single shared instance that get_tw creates on its first
 * call and keeps across scene loads. Start scales a rectangle laid out for a 1920×1080 screen to
 * the current screen and starts a coroutine that loads the button image from StreamingAssets.
 * Update rescales the rectangle every frame. OnGUI draws nothing until the image has arrived and
 * sse2 has set the show flag, and hhe2 clears that flag again. Clicking the button only writes a
 * log line.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyTweens : MonoBehaviour {

    /// <summary>
    /// Shared instance returned by get_tw; it stays null until the first call.
    /// </summary>
    private static MyTweens tw;

    private bool is_show_sound = false;


    private Texture tex_exit;
   


    private Rect rect_exit;
   


    private float screen_width;
    private float screen_height;

    void OnGUI()
    {

        // Skips drawing until Loadexit has assigned tex_exit.
        if (!tex_nul())
        {
            Draw_exit();
        }
     

    }

     

    void Draw_exit()
    {
        if (is_show_sound)
        {
            GUIStyle bb = new GUIStyle();
            bb.alignment = TextAnchor.MiddleLeft;
            bb.fontSize = 25;
            bb.normal.textColor = Color.white;
            bb.normal.background = (Texture2D)tex_exit;

            if (GUI.Button(rect_exit, "客服邮箱;support@studio.example", bb))
            {

                Debug.Log("转到opposdk");


            }
        }

    }

    public static MyTweens get_tw()
    {

        // Creates the host object only once, so later calls return the same instance.
        if (tw == null)
        {
            GameObject a = new GameObject();
            a.AddComponent<MyTweens>();
            DontDestroyOnLoad(a);
            a.name = "MyTTs";
            tw = a.GetComponent<MyTweens>();
        }

        return tw;

    }

    bool tex_nul()
    {
        return tex_exit == null;
    }

    public void addC(string str)
    {

        int p = int.Parse(str);
    }

    // Use this for initialization

    void init_rect()
    {
        rect_exit = new Rect(10, 690, 520, 80);
        rect_exit = change(rect_exit);

      
    }

    Rect change(Rect befor)
    {

        float fdd_width = Screen.width;
        float fdd_height = Screen.height;
        // Scales from the 1920×1080 layout. On a 1280×720 screen, (10, 690, 520, 80) becomes about
        // (6.7, 460, 346.7, 53.3).
        float bb_x = (befor.x) * fdd_width / 1920;

        float bb_hei = befor.height * fdd_height / 1080;


        float bb_wid = befor.width * fdd_width / 1920;
        float bb_y = (befor.y) * fdd_height / 1080;


        Rect cew = new Rect(bb_x, bb_y, bb_wid, bb_hei);
        return cew;
    }

    public void sse2(){
        is_show_sound = true;
    }
    public void hhe2()
    {
        is_show_sound = false;
    }

    void Start()
    {



        screen_width = Screen.width;
        screen_height = Screen.height;

        init_rect();
        load_tex();
        show_start();
    }

    void show_start()
    {
        
    }

    void show_start_ad()
    {

       
    }




    void load_tex()
    {

        StartCoroutine(Loadexit("bin/Data/oppojqqd.png"));
      

    }

    IEnumerator Loadexit(string name)
    {
        string filepath = Application.streamingAssetsPath + "/" + name;

        WWW www = new WWW(filepath);



        // Yields once per frame while the request runs, so the frame loop keeps going.
        while (!www.isDone)
        { yield return null; }
        yield return www;

        tex_exit = www.texture;
      
    }

   

    // Update is called once per frame
    void Update()
    {
        // Rebuilding the rectangle every frame keeps the button matched to the screen size after a
        // resize.
        init_rect();

        update_sound();
      


    }


    void update_sound(){
        
    }
}
