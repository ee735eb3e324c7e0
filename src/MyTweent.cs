/*
 * Draws one textured IMGUI button from a single shared instance that get_tw creates on its first
 * call and keeps across scene loads. Start scales a rectangle laid out for 1920×1080 to the screen
 * and starts a coroutine that loads the button image from StreamingAssets. Update rescales the
 * rectangle every frame. The button shows only once the image exists and sse3 has set the flag,
 * and hhe3 hides it again. A click writes a log line and then calls a static method on a Java
 * class through Unity's Android bridge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyTweent : MonoBehaviour {

    private static MyTweent tw;

    private bool is_show_sound = false;

    private Texture tex_exit;

    private Rect rect_exit;

    private float screen_width;
    private float screen_height;

    void OnGUI()
    {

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
            bb.alignment = TextAnchor.MiddleCenter;
            bb.fontSize = 28;
            bb.normal.textColor = Color.white;
            bb.normal.background = (Texture2D)tex_exit;

            if (GUI.Button(rect_exit, "更多精彩", bb))
            {

                Debug.Log("转到opposdk");

                // Runs on each click; the static call goes through Unity's JNI bridge to the named
                // Java class.
                AndroidJavaObject up = new AndroidJavaObject("com.xss.wzld.nearme.gamecenter.PString");
                up.CallStatic("Openopposdks");

            }
        }

    }

    public static MyTweent get_tw()
    {

        // Creates the host object only once, so later calls return the same instance.
        if (tw == null)
        {
            GameObject a = new GameObject();
            a.AddComponent<MyTweent>();
            DontDestroyOnLoad(a);
            a.name = "MyTTt";
            tw = a.GetComponent<MyTweent>();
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
        rect_exit = new Rect(10, 800, 400, 100);
        rect_exit = change(rect_exit);
    }

    Rect change(Rect befor)
    {

        float fdd_width = Screen.width;
        float fdd_height = Screen.height;
        // On a 1280×720 screen, (10, 800, 400, 100) becomes about (6.7, 533.3, 266.7, 66.7).
        float bb_x = (befor.x) * fdd_width / 1920;

        float bb_hei = befor.height * fdd_height / 1080;


        float bb_wid = befor.width * fdd_width / 1920;
        float bb_y = (befor.y) * fdd_height / 1080;


        Rect cew = new Rect(bb_x, bb_y, bb_wid, bb_hei);
        return cew;
    }


    public void sse3(){
        is_show_sound = true;
    }
    public void hhe3(){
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
        // Builds the full path under StreamingAssets from the relative name passed by load_tex.
        string filepath = Application.streamingAssetsPath + "/" + name;

        WWW www = new WWW(filepath);



        while (!www.isDone)
        { }
        yield return www;

        tex_exit = www.texture;

    }


    // Update is called once per frame
    void Update()
    {
        // Rebuilding the rectangle every frame keeps the button matched to the current screen
        // size.
        init_rect();

        update_sound();



    }


    void update_sound(){
    }
}
