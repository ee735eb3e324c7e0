/*
 * Runs a garage screen where the player browses a list of vehicle objects, sees their stats and
 * lock state, recolors them, unlocks them with stars or purchase callbacks, and orbits the camera
 * around them. Awake restores each vehicle's saved color and sizes the color-picker rectangle from
 * the screen width. Start shows the vehicle chosen by Config.CAR or an override, then calls
 * updateCarInfo. Update handles pointer input in a fixed priority (picker press, picker drag,
 * orbit drag) and then advances the scale-swap animation driven by carStep and the unlock
 * countdown. updateCarInfo decides which lock overlay shows and saves an unlocked vehicle as the
 * selected one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CamGarage : MonoBehaviour
{
	public GameObject image;

	public List<GameObject> allCars;

	/// <summary>
	/// Zero-based index into allCars and allPoints. Config.CAR holds the same choice one-based, so
	/// index 2 is saved as car 3.
	/// </summary>
	public int currentCar;

	public GameObject gameobjectLock;

	public GameObject gameobjectLockTime;

	public GameObject gameobjectLockDate;

	public GameObject gameObjectLockMap;

	public GameObject starUnlock;

	public Iap myIap;

	public GUITexture guiColorPick;

	public GUITexture guiColorPickLock;

	public GameObject gameobjectLockColor;

	public Texture2D txtColorPick;

	public ProgressBar.ProgressBarBehaviour progressAcc;

	public ProgressBar.ProgressBarBehaviour progressSpeed;

	public ProgressBar.ProgressBarBehaviour progressHand;

	public Text carName;

	public Text txtBuyPrice;

	public GameObject priceBtn;

	public Text Price;

	public GameObject BuyALL;

	public Text txtStarU;

	public Text txtStars;

	public Text txtTimeUnlock;

	public Text txtMapUnlock;

	/// <summary>
	/// Indicator images parallel to allCars. The entry at currentCar gets pointOn and the others
	/// get pointOff.
	/// </summary>
	public List<Image> allPoints;

	public Sprite pointOn;

	public Sprite pointOff;

	/// <summary>
	/// Swap animation state. 0 is idle, 1 follows PreviousCar (the old vehicle is at currentCar +
	/// 1) and 2 follows NextCar (the old vehicle is at currentCar - 1). Both methods ignore clicks
	/// while it is not 0.
	/// </summary>
	private int carStep;

	/// <summary>
	/// Swap progress, rising from 0 by Speed per second. The swap ends once it passes 1.5.
	/// </summary>
	private float carCountScale;

	/// <summary>
	/// Last pointer position during an orbit drag. Its difference to the current position feeds
	/// RotateView each frame.
	/// </summary>
	private float previousX;

	private float previousY;

	private float demiTourOldY;

	private float demiTourOldX;

	private bool leftClick;

	private float distance;

	private Transform thisTransform;

	private Vector3 normalCam;

	private Quaternion currentRotation;

	/// <summary>
	/// Unit offset from Target to the camera before rotation, tilted up by AngleDefault degrees.
	/// LateUpdate rotates it by rotateView and scales it by distance.
	/// </summary>
	private Vector3 backwardUp;

	private float sizeColorPick;

	private float sizeColorPickBig;

	/// <summary>
	/// Radius of the enlarged picker, used to map the pointer position into the picker's circle.
	/// </summary>
	private float sizeColorPickBigDIV2;

	private float paddingColorPick;

	private double TimeFirstLaunch;

	private double TimeNow;

	/// <summary>
	/// Seconds still to wait for a time-locked vehicle. Update counts it down while
	/// CalculUnlockTime is set.
	/// </summary>
	private double TimeLeft;

	private bool CalculUnlockTime;

	/// <summary>
	/// Fractional-second accumulator, so that TimeLeft drops in whole-second steps.
	/// </summary>
	private float tmpCountSec;

	private AudioSource audioClic;

	public Color colorPick;

	public MeshRenderer[] bodys;

	public int[] matNumber;

	public bool canSession;

	private float Speed = 10f;

	private float DistanceDefault = 5.6f;

	private int AngleDefault = 12;

	/// <summary>
	/// Lower and upper limits in degrees for the camera pitch, rotateView.x.
	/// </summary>
	private Vector2 minAngle = new Vector2(-10f, 15f);

	private Vector3 Target = new Vector3(0f, 0.5f, 0f);

	/// <summary>
	/// Euler angles of the orbit. The y angle starts random in Awake and keeps turning while no
	/// drag is active.
	/// </summary>
	private Vector3 rotateView = new Vector3(0f, 45f, 0f);

	private float TOUCH_SCALE_FACTOR = 0.1f;

	/// <summary>
	/// True while no orbit drag is in progress, which lets LateUpdate auto-rotate the camera.
	/// </summary>
	private bool isRetourAngleNormal = true;

	/// <summary>
	/// Sign of the last horizontal drag, so auto-rotation continues in the direction the player
	/// last turned.
	/// </summary>
	private int lastSens = 1;

	/// <summary>
	/// Set while the pointer is held on the enlarged picker. Update then samples a color every
	/// frame.
	/// </summary>
	private bool colorPickActive;

	private bool mapUnlocking;

	public void changeColor(int numbercar)
	{
		GarageAnalytics.ChangeColorAfterMessage(numbercar);
	}

	public void buyCar(int numbercar)
	{
		Debug.Log("buyCar");
		GarageAnalytics.buyCarAfterMessage(numbercar);
	}

	public void buyCarIAP(int numbercar)
	{
		Debug.Log("buyCarIAP");
		GarageAnalytics.buyCarAfterMessageIAP(numbercar);
	}

	public void exitGarage()
	{
		GarageAnalytics.JustExitGarage();
	}

	private void Awake()
	{
		// Counts garage visits in PlayerPrefs. While visitedGarage is false the counter restarts
		// at 1, and after that each Awake adds one.
		if (!GarageAnalytics.visitedGarage)
		{
			GarageAnalytics.visitedGarage = true;
			PlayerPrefs.SetFloat("visitedGarage", 1f);
			PlayerPrefs.SetInt("VisitGarageCount", 1);
		}
		else
		{
			int visitCount = PlayerPrefs.GetInt("VisitGarageCount");
			visitCount++;
			PlayerPrefs.SetInt("VisitGarageCount", visitCount);
		}
		if (GarageAnalytics.startSession)
		{
			canSession = true;
		}
		audioClic = GameObject.Find("ClicButton").GetComponent<AudioSource>();
		// With no stored key the default parses to 0, so TimeLeft later measures the whole span
		// since the reference epoch.
		string firstLaunchText = PlayerPrefs.GetString("secfirstlaunch", "0");
		TimeFirstLaunch = double.Parse(firstLaunchText);
		rotateView.y = UnityEngine.Random.Range(0, 360);
		thisTransform = base.transform;
		distance = DistanceDefault;
		// With AngleDefault 12, sin(12°) ≈ 0.208, and (0, 0.208, -1) normalizes to about (0,
		// 0.204, -0.979). Times distance 5.6, the camera rests about 1.14 above and 5.48 behind
		// Target.
		backwardUp = new Vector3(0f, Mathf.Sin(AngleDefault * Mathf.Deg2Rad), -1f);
		backwardUp.Normalize();
		normalCam = Target + backwardUp * distance;
		// Picker layout derives from screen width. On a 1000-pixel-wide screen the button is 100
		// pixels, the enlarged picker 250, its radius 125, and the margin from the top-right
		// corner 20.
		sizeColorPick = Screen.width * 0.1f;
		sizeColorPickBig = sizeColorPick * 2.5f;
		sizeColorPickBigDIV2 = sizeColorPickBig / 2f;
		paddingColorPick = sizeColorPick * 0.2f;
		guiColorPick.pixelInset = new Rect(Screen.width - sizeColorPick - paddingColorPick, Screen.height - sizeColorPick - paddingColorPick, sizeColorPick, sizeColorPick);
		float lockSize = sizeColorPick * 0.5f;
		// The lock icon is half the button size and is offset by a quarter of it, which centers it
		// on the button: 50 pixels at a 25-pixel offset for a 100-pixel button.
		guiColorPickLock.pixelInset = new Rect(guiColorPick.pixelInset.x + lockSize / 2f, guiColorPick.pixelInset.y + lockSize / 2f, lockSize, lockSize);
		gameobjectLockColor.SetActive(false);
		gameobjectLockTime.SetActive(false);
		gameobjectLockDate.SetActive(false);
		gameObjectLockMap.SetActive(false);
		// Each vehicle gets its saved color from keys built on its ID, falling back to its default
		// color per channel when nothing was stored.
		for (int i = 0; i < allCars.Count; i++)
		{
			CarInfo component = allCars[i].GetComponent<CarInfo>();
			float red = PlayerPrefs.GetFloat("color-" + component.ID + "-r", component.defaultColor.r);
			float green = PlayerPrefs.GetFloat("color-" + component.ID + "-g", component.defaultColor.g);
			float blue = PlayerPrefs.GetFloat("color-" + component.ID + "-b", component.defaultColor.b);
			component.MainTexture.color = new Color(red, green, blue);
		}
	}

	private void Start()
	{
		Config.toMenu = true;
		if (!Config.muteAll)
		{
			AudioListener.pause = false;
		}
		txtStars.text = FPLocalization.Instance.NumberToLocalizedString(Config.STARS.ToString());
		// Config.CAR is one-based. A nonzero heliName overrides it once and is then cleared, so 0
		// means no override.
		currentCar = Config.CAR - 1;
		if (GarageAnalytics.heliName != 0)
		{
			currentCar = GarageAnalytics.heliName;
			GarageAnalytics.heliName = 0;
		}
		for (int i = 0; i < allCars.Count; i++)
		{
			if (currentCar == i)
			{
				allCars[i].SetActive(true);
				allPoints[i].sprite = pointOn;
			}
			else
			{
				allCars[i].SetActive(false);
				allPoints[i].sprite = pointOff;
			}
		}
		updateCarInfo();
		// The counter is written only while it is 3 or less, so it stops at 4.
		int launchCount = PlayerPrefs.GetInt("launchGarage", 0);
		if (launchCount <= 3)
		{
			PlayerPrefs.SetInt("launchGarage", launchCount + 1);
			PlayerPrefs.Save();
		}
	}

	private void OnEnable()
	{
		// Resumes the music at the position that clickBack or clickPlay saved in Config.AudioTime,
		// so the track continues across scenes.
		GetComponent<AudioSource>().time = Config.AudioTime;
		if (!GetComponent<AudioSource>().isPlaying && !Config.muteMusic)
		{
			GetComponent<AudioSource>().Play();
		}
	}

	private void OnApplicationPause(bool isPause)
	{
		// On resume, pauses all audio again when the global mute is on.
		if (!isPause && Config.muteAll)
		{
			AudioListener.pause = true;
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			clickBack();
		}
		// Pointer handling is an if/else chain, so at most one branch runs per frame. A press on
		// the picker takes precedence over starting a camera drag.
		if (Input.GetMouseButtonDown(0) && guiColorPick.gameObject.activeSelf && guiColorPick.pixelInset.Contains(Input.mousePosition))
		{
			// iap-color defaults to 1, so the picker is locked only when 0 has been stored. In
			// that case the lock panel shows instead.
			if (PlayerPrefs.GetInt("iap-color", 1) == 0)
			{
				gameobjectLockColor.SetActive(true);
			}
			else
			{
				colorPickActive = true;
				// The picker grows to sizeColorPickBig and keeps the same top-right margin.
				guiColorPick.pixelInset = new Rect(Screen.width - sizeColorPickBig - paddingColorPick, Screen.height - sizeColorPickBig - paddingColorPick, sizeColorPickBig, sizeColorPickBig);
				if (canSession)
				{
					changeColor(currentCar);
				}
			}
		}
		else if (colorPickActive && Input.GetMouseButtonUp(0))
		{
			colorPickActive = false;
			guiColorPick.pixelInset = new Rect(Screen.width - sizeColorPick - paddingColorPick, Screen.height - sizeColorPick - paddingColorPick, sizeColorPick, sizeColorPick);
		}
		else if (colorPickActive)
		{
			// Converts the pointer into an offset from the enlarged picker's center and maps each
			// axis from -1..1 to 0..1. For example, with radius 125 and the pointer 125 pixels
			// right of center, the offset becomes (1, 0), then (1, 0.5), so pixel (280, 140) is
			// read.
			Vector2 pickPoint = new Vector2(Input.mousePosition.x - guiColorPick.pixelInset.x - sizeColorPickBigDIV2, Input.mousePosition.y - guiColorPick.pixelInset.y - sizeColorPickBigDIV2);
			if (pickPoint.sqrMagnitude > sizeColorPickBigDIV2 * sizeColorPickBigDIV2)
			{
				// Outside the circle the offset is pulled back to 98% of the radius along the same
				// direction, so the sample stays inside it.
				pickPoint = pickPoint.normalized * sizeColorPickBigDIV2 * 0.98f;
			}
			pickPoint.x /= sizeColorPickBigDIV2;
			pickPoint.y /= sizeColorPickBigDIV2;
			pickPoint.x = (pickPoint.x + 1f) / 2f;
			pickPoint.y = (pickPoint.y + 1f) / 2f;
			SetColor(txtColorPick.GetPixel(Mathf.RoundToInt(pickPoint.x * 280f), Mathf.RoundToInt(pickPoint.y * 280f)));
		}
		else if (Input.GetMouseButtonDown(0) && !UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject)
		{
			demiTourOldX = Input.mousePosition.x;
			demiTourOldY = Input.mousePosition.y;
			previousX = demiTourOldX;
			previousY = demiTourOldY;
			leftClick = true;
			isRetourAngleNormal = false;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			leftClick = false;
			isRetourAngleNormal = true;
		}
		if (leftClick)
		{
			float x = Input.mousePosition.x - previousX;
			float deltaY = Input.mousePosition.y - previousY;
			if (previousY != 0f)
			{
				// Vertical drag changes pitch at half the horizontal rate. A 100-pixel horizontal
				// drag turns the view 10 degrees, and a 100-pixel vertical drag 5 degrees.
				RotateView((0f - deltaY) * TOUCH_SCALE_FACTOR * 0.5f, x * TOUCH_SCALE_FACTOR);
			}
			previousX = Input.mousePosition.x;
			previousY = Input.mousePosition.y;
		}
		// The outgoing vehicle shrinks over the first unit of carCountScale while the incoming one
		// grows between 0.5 and 1.5. At Speed 10 the swap takes about 0.15 s, and at 0.8 the new
		// vehicle has scale 0.3 and the old one 0.2.
		if (carStep == 1)
		{
			carCountScale += Time.deltaTime * Speed;
			if (carCountScale > 1.5f)
			{
				// The last frame rarely lands exactly on 1, so the new vehicle is snapped to full
				// scale and the old one hidden.
				carStep = 0;
				allCars[currentCar].transform.localScale = Vector3.one;
				allCars[currentCar + 1].SetActive(false);
			}
			else
			{
				allCars[currentCar].transform.localScale = new Vector3(Mathf.Clamp01(carCountScale - 0.5f), Mathf.Clamp01(carCountScale - 0.5f), Mathf.Clamp01(carCountScale - 0.5f));
				allCars[currentCar + 1].transform.localScale = new Vector3(Mathf.Clamp01(1f - carCountScale), Mathf.Clamp01(1f - carCountScale), Mathf.Clamp01(1f - carCountScale));
			}
		}
		else if (carStep == 2)
		{
			carCountScale += Time.deltaTime * Speed;
			if (carCountScale > 1.5f)
			{
				carStep = 0;
				allCars[currentCar].transform.localScale = Vector3.one;
				allCars[currentCar - 1].SetActive(false);
			}
			else
			{
				allCars[currentCar].transform.localScale = new Vector3(Mathf.Clamp01(carCountScale - 0.5f), Mathf.Clamp01(carCountScale - 0.5f), Mathf.Clamp01(carCountScale - 0.5f));
				allCars[currentCar - 1].transform.localScale = new Vector3(Mathf.Clamp01(1f - carCountScale), Mathf.Clamp01(1f - carCountScale), Mathf.Clamp01(1f - carCountScale));
			}
		}
		if (CalculUnlockTime)
		{
			tmpCountSec += Time.deltaTime;
			if (tmpCountSec >= 1f)
			{
				// The overshoot is kept for the next second; TimeLeft drops by whole seconds.
				tmpCountSec -= 1f;
				TimeLeft -= 1.0;
			}
			// TotalHours is cast to int so hours past 23 show in full instead of wrapping: 90061
			// seconds reads 25 : 01 : 01.
			TimeSpan timeSpan = TimeSpan.FromSeconds(TimeLeft);
			txtTimeUnlock.text = FPLocalization.Instance.NumberToLocalizedString($"{(int)timeSpan.TotalHours:D2} : {timeSpan.Minutes:D2} : {timeSpan.Seconds:D2}");
		}
	}

	public void PreviousCar()
	{
		// The click sound plays even when the click is ignored because a swap is still running.
		audioClic.Play();
		if (carStep != 0)
		{
			return;
		}
		// At the first vehicle the index is clamped back and nothing else changes. Otherwise the
		// new vehicle starts at scale 0 and carStep 1 tells Update where the old one is.
		currentCar--;
		if (currentCar < 0)
		{
			currentCar = 0;
		}
		else
		{
			carStep = 1;
			carCountScale = 0f;
			allCars[currentCar].SetActive(true);
			allCars[currentCar].transform.localScale = Vector3.zero;
			allPoints[currentCar].sprite = pointOn;
			allPoints[currentCar + 1].sprite = pointOff;
			updateCarInfo();
		}
		Debug.Log("this.currentCar " + currentCar);
	}

	public void NextCar()
	{
		audioClic.Play();
		if (carStep != 0)
		{
			return;
		}
		// Mirror of PreviousCar. At the last vehicle the index is clamped back, and otherwise
		// carStep 2 marks the old vehicle at currentCar - 1.
		currentCar++;
		if (currentCar >= allCars.Count)
		{
			currentCar = allCars.Count - 1;
		}
		else
		{
			carStep = 2;
			carCountScale = 0f;
			allCars[currentCar].SetActive(true);
			allCars[currentCar].transform.localScale = Vector3.zero;
			allPoints[currentCar].sprite = pointOn;
			allPoints[currentCar - 1].sprite = pointOff;
			updateCarInfo();
		}
		Debug.Log("this.currentCar " + currentCar);
	}

	private void updateCarInfo()
	{
		// Drops any delayed overlay still pending from the previous vehicle, then hides every
		// overlay before the current vehicle's rule picks one.
		CancelInvoke();
		CalculUnlockTime = false;
		gameobjectLock.SetActive(false);
		gameobjectLockTime.SetActive(false);
		gameobjectLockDate.SetActive(false);
		gameObjectLockMap.SetActive(false);
		CarInfo component = allCars[currentCar].GetComponent<CarInfo>();
		if (component.canColor)
		{
			guiColorPick.gameObject.SetActive(true);
		}
		else
		{
			guiColorPick.gameObject.SetActive(false);
		}
		progressAcc.Value = component.Acc100;
		progressSpeed.Value = component.Speed100;
		progressHand.Value = component.Hand100;
		int carNumber = currentCar + 1;
		carName.text = FPLocalization.Instance.GetTS("heli_" + carNumber);
		txtStarU.text = FPLocalization.Instance.GetTS("or") + " " + FPLocalization.Instance.NumberToLocalizedString(component.StarToUnlock.ToString());
		int purchased = PlayerPrefs.GetInt("iap-" + component.ID, 0);
		// Unlock rules are checked in order: map completion, elapsed time, date, then stars or
		// purchase. A vehicle that passes its rule is saved at once as Config.CAR together with
		// its color.
		if (component.CompleteMapUnlock)
		{
			mapUnlocking = true;
			// A value of 1 needs map1Complete, and any other value needs map2Complete. The returns
			// on this path skip the picker-lock refresh at the end of the method.
			if (component.mapNubmerUnlock == 1)
			{
				txtMapUnlock.text = FPLocalization.Instance.GetTS("map_unlock_p2");
				if (!checkCompleteLevels.map1Complete)
				{
					delayLockMapTrue();
					return;
				}
				Config.CAR = currentCar + 1;
				Config.COLORCAR = component.MainTexture.color;
				PlayerPrefs.SetInt("car", Config.CAR);
				PlayerPrefs.SetFloat("color-r", Config.COLORCAR.r);
				PlayerPrefs.SetFloat("color-g", Config.COLORCAR.g);
				PlayerPrefs.SetFloat("color-b", Config.COLORCAR.b);
				PlayerPrefs.Save();
				return;
			}
			txtMapUnlock.text = FPLocalization.Instance.GetTS("map_unlock_p3");
			if (!checkCompleteLevels.map2Complete)
			{
				delayLockMapTrue();
				return;
			}
			Config.CAR = currentCar + 1;
			Config.COLORCAR = component.MainTexture.color;
			PlayerPrefs.SetInt("car", Config.CAR);
			PlayerPrefs.SetFloat("color-r", Config.COLORCAR.r);
			PlayerPrefs.SetFloat("color-g", Config.COLORCAR.g);
			PlayerPrefs.SetFloat("color-b", Config.COLORCAR.b);
			PlayerPrefs.Save();
		}
		else if (component.TimeToUnlock)
		{
			// Elapsed seconds since first launch, both measured in UTC from the same fixed epoch.
			// Each TimeToUnlockDay counts as 172800 seconds, so a value of 1 with 100000 seconds
			// elapsed leaves 72800, shown as 20 : 13 : 20.
			TimeSpan timeSpan = DateTime.UtcNow - new DateTime(2010, 1, 1);
			TimeNow = timeSpan.TotalSeconds;
			TimeLeft = TimeNow - TimeFirstLaunch;
			float unlockSeconds = (float)component.TimeToUnlockDay * 172800f;
			if (TimeLeft > (double)unlockSeconds)
			{
				Config.CAR = currentCar + 1;
				Config.COLORCAR = component.MainTexture.color;
				PlayerPrefs.SetInt("car", Config.CAR);
				PlayerPrefs.SetFloat("color-r", Config.COLORCAR.r);
				PlayerPrefs.SetFloat("color-g", Config.COLORCAR.g);
				PlayerPrefs.SetFloat("color-b", Config.COLORCAR.b);
				PlayerPrefs.Save();
			}
			else
			{
				TimeLeft = (double)unlockSeconds - TimeLeft;
				CalculUnlockTime = true;
				tmpCountSec = 0f;
				// Overlays appear after 0.18 s through Invoke, which is why every vehicle change
				// starts with CancelInvoke.
				Invoke("delayLockTimeTrue", 0.18f);
			}
		}
		else if (component.DateToUnlock)
		{
			Invoke("delayLockDateTrue", 0.18f);
		}
		else if (component.StarToUnlock == 0 || purchased == 1)
		{
			Config.CAR = currentCar + 1;
			Config.COLORCAR = component.MainTexture.color;
			PlayerPrefs.SetInt("car", Config.CAR);
			PlayerPrefs.SetFloat("color-r", Config.COLORCAR.r);
			PlayerPrefs.SetFloat("color-g", Config.COLORCAR.g);
			PlayerPrefs.SetFloat("color-b", Config.COLORCAR.b);
			PlayerPrefs.Save();
		}
		else
		{
			Invoke("delayLockTrue", 0.18f);
		}
		if (PlayerPrefs.GetInt("iap-color", 1) == 0)
		{
			guiColorPickLock.gameObject.SetActive(true);
		}
		else
		{
			guiColorPickLock.gameObject.SetActive(false);
		}
		gameobjectLockColor.SetActive(false);
	}

	private void delayLockTrue()
	{
		gameobjectLock.SetActive(true);
		gameObjectLockMap.SetActive(false);
		starUnlock.SetActive(true);
	}

	private void delayLockTimeTrue()
	{
		gameobjectLockTime.SetActive(true);
	}

	private void delayLockDateTrue()
	{
		gameobjectLockDate.SetActive(true);
	}

	/// <summary>
	/// Shows the lock panel with the map message but without the star button, so a map-locked
	/// vehicle offers no star purchase.
	/// </summary>
	private void delayLockMapTrue()
	{
		gameObjectLockMap.SetActive(true);
		starUnlock.SetActive(false);
		gameobjectLock.SetActive(true);
	}

	private void LateUpdate()
	{
		// Auto-rotation turns 10 degrees per second in the last drag direction. The camera is then
		// placed at distance along the rotated backwardUp and aimed at Target.
		if (isRetourAngleNormal)
		{
			rotateView.y += Time.deltaTime * 10f * lastSens;
		}
		currentRotation = Quaternion.Euler(rotateView.x, rotateView.y, rotateView.z);
		normalCam = Target + currentRotation * backwardUp * distance;
		thisTransform.position = normalCam;
		thisTransform.LookAt(Target);
	}

	private void RotateView(float x, float y)
	{
		// A zero horizontal delta keeps the previous direction.
		if (y > 0f)
		{
			lastSens = 1;
		}
		else if (y < 0f)
		{
			lastSens = -1;
		}
		rotateView += new Vector3(x, y, 0f);
		// Pitch is held between -10 and 15 degrees, while yaw is unbounded.
		rotateView.x = Mathf.Clamp(rotateView.x, minAngle.x, minAngle.y);
	}

	public void clickBack()
	{
		// startSession is cleared here, so the exit event is sent only once per session.
		if (canSession)
		{
			exitGarage();
			GarageAnalytics.startSession = false;
		}
		// Saves the music position before stopping, so OnEnable on the next visit resumes from
		// there.
		if (GetComponent<AudioSource>().isPlaying)
		{
			Config.AudioTime = GetComponent<AudioSource>().time;
		}
		GetComponent<AudioSource>().Stop();
		SceneManager.LoadScene("Menu");
	}

	public void clickPlay()
	{
		if (GetComponent<AudioSource>().isPlaying)
		{
			Config.AudioTime = GetComponent<AudioSource>().time;
		}
		GetComponent<AudioSource>().Stop();
		SceneManager.LoadScene("FreeFlight");
	}

	public void clickBuyCar()
	{
		Debug.Log("CamGarageclickBuyCar");
	}

	public void BuyBuyCallBack()
	{
		// Purchase callback. It marks the current vehicle owned through retourPurchaseOK and saves
		// the unchanged star count.
		Debug.Log("BuyBuyCallBack");
		CarInfo component = allCars[currentCar].GetComponent<CarInfo>();
		retourPurchaseOK(component.ID);
		PlayerPrefs.SetInt("stars", Config.STARS);
		PlayerPrefs.Save();
	}

	public void clickStarCar()
	{
		audioClic.Play();
		CarInfo component = allCars[currentCar].GetComponent<CarInfo>();
		// Stars are spent only when the balance covers StarToUnlock. The analytics call below runs
		// whether or not the purchase succeeded.
		if (Config.STARS >= component.StarToUnlock)
		{
			Config.STARS -= component.StarToUnlock;
			txtStars.text = FPLocalization.Instance.NumberToLocalizedString(Config.STARS.ToString());
			retourPurchaseOK(component.ID);
			PlayerPrefs.SetInt("stars", Config.STARS);
			PlayerPrefs.Save();
		}
		else
		{
			Config.myToast.showToast(FPLocalization.Instance.GetTS("need_stars"));
			Debug.Log("showToastclickStarCar");
		}
		if (canSession)
		{
			buyCar(currentCar);
		}
	}

	public void Buy()
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				Debug.Log("@static.Call(BuyAll, Array.Empty<object>());");
			}
		}
		BuyALL.SetActive(false);
	}

	public void BuyAllCallBack()
	{
		// Stores every vehicle's ID as purchased. Each call also reselects and saves the vehicle
		// at currentCar.
		for (int i = 0; i < allCars.Count; i++)
		{
			CarInfo component = allCars[i].GetComponent<CarInfo>();
			retourPurchaseOK(component.ID);
		}
	}

	public void clickUpdateGame()
	{
		audioClic.Play();
		Debug.Log("Application.OpenURL(market://details?id= + Config.BundleID);");
	}

	public void retourPurchaseOK(string sku)
	{
		// The sku "color" unlocks only the picker.
		if (sku == "color")
		{
			gameobjectLockColor.SetActive(false);
			guiColorPickLock.gameObject.SetActive(false);
			PlayerPrefs.SetInt("iap-color", 1);
			PlayerPrefs.Save();
			return;
		}
		// Any other sku is stored as iap-<sku> = 1, which updateCarInfo reads as owned, and the
		// vehicle at currentCar becomes the selected one.
		Config.CAR = currentCar + 1;
		CarInfo component = allCars[currentCar].GetComponent<CarInfo>();
		Config.COLORCAR = component.MainTexture.color;
		PlayerPrefs.SetInt("car", Config.CAR);
		PlayerPrefs.SetFloat("color-r", Config.COLORCAR.r);
		PlayerPrefs.SetFloat("color-g", Config.COLORCAR.g);
		PlayerPrefs.SetFloat("color-b", Config.COLORCAR.b);
		PlayerPrefs.Save();
		gameobjectLock.SetActive(false);
		PlayerPrefs.SetInt("iap-" + sku, 1);
		PlayerPrefs.Save();
	}

	public void SetColor(Color color)
	{
		// Writes the color both under the vehicle's own keys, which Awake reads back, and under
		// the shared selected-color keys. It saves on every call, which means once per frame while
		// the picker is dragged.
		CarInfo component = allCars[currentCar].GetComponent<CarInfo>();
		component.MainTexture.color = color;
		PlayerPrefs.SetFloat("color-" + component.ID + "-r", color.r);
		PlayerPrefs.SetFloat("color-" + component.ID + "-g", color.g);
		PlayerPrefs.SetFloat("color-" + component.ID + "-b", color.b);
		Config.COLORCAR = color;
		colorPick = color;
		PlayerPrefs.SetFloat("color-r", color.r);
		PlayerPrefs.SetFloat("color-g", color.g);
		PlayerPrefs.SetFloat("color-b", color.b);
		PlayerPrefs.Save();
	}
}
