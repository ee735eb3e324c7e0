/*
 * Runs the panel shown before a mission (type 0) or at a refuel stop (type 1). showLoadingMission
 * fills it from Config.currentMISSION and the saved stars, or from trip totals, then resets the
 * counters and enables the component. Update then animates dots on the label every 0.2 s. After
 * 3.8 s, or at once under NOADS or DEBUG, it disables itself and swaps the loading button for the
 * go button. Hiding the refuel panel unpauses audio and calls ShowInt.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LoadingMissionGui : MonoBehaviour
{
	private void Awake()
	{
	}

	private void Start()
	{
		if (!Config.NOADS)
		{
			float dpiScale = Screen.dpi / 160f;
			int areaWidth = Mathf.RoundToInt(0.6f * Screen.width);
			int x = Mathf.RoundToInt((areaWidth / 2f - 150f * dpiScale) / dpiScale);
			int y = Mathf.RoundToInt((Screen.height / 2f - 125f * dpiScale) / dpiScale);
			if (x <= 0)
			{
				x = 0;
			}
			if (y <= 0)
			{
				y = 0;
			}
		}
	}

	private void Update()
	{
		// countLoading measures the total time shown, while countLoading2 only paces the dots.
		this.countLoading += Time.deltaTime;
		this.countLoading2 += Time.deltaTime;
		if (this.countLoading2 > 0.2f)
		{
			this.countLoading2 = 0f;
			// StepLoading cycles 0 to 5, giving 0, 1, 2, 3, 2 and 1 dots, so the dots grow and
			// then shrink.
			if (this.StepLoading == 0)
			{
				if (this.typeLoading == 0)
				{
					this.Loading.text = FPLocalization.Instance.GetTS("loading");
				}
				else
				{
					this.LoadingFUEL.text = FPLocalization.Instance.GetTS("refuel_caps");
				}
			}
			else if (this.StepLoading == 1)
			{
				if (this.typeLoading == 0)
				{
					this.Loading.text = FPLocalization.Instance.GetTS("loading") + ".";
				}
				else
				{
					this.LoadingFUEL.text = FPLocalization.Instance.GetTS("refuel_caps") + ".";
				}
			}
			else if (this.StepLoading == 2)
			{
				if (this.typeLoading == 0)
				{
					this.Loading.text = FPLocalization.Instance.GetTS("loading") + "..";
				}
				else
				{
					this.LoadingFUEL.text = FPLocalization.Instance.GetTS("refuel_caps") + "..";
				}
			}
			else if (this.StepLoading == 3)
			{
				if (this.typeLoading == 0)
				{
					this.Loading.text = FPLocalization.Instance.GetTS("loading") + "...";
				}
				else
				{
					this.LoadingFUEL.text = FPLocalization.Instance.GetTS("refuel_caps") + "...";
				}
			}
			else if (this.StepLoading == 4)
			{
				if (this.typeLoading == 0)
				{
					this.Loading.text = FPLocalization.Instance.GetTS("loading") + "..";
				}
				else
				{
					this.LoadingFUEL.text = FPLocalization.Instance.GetTS("refuel_caps") + "..";
				}
			}
			else if (this.StepLoading == 5)
			{
				if (this.typeLoading == 0)
				{
					this.Loading.text = FPLocalization.Instance.GetTS("loading") + ".";
				}
				else
				{
					this.LoadingFUEL.text = FPLocalization.Instance.GetTS("refuel_caps") + ".";
				}
			}
			this.StepLoading++;
			if (this.StepLoading > 5)
			{
				this.StepLoading = 0;
			}
		}
		// Disabling the component stops later Updates, so this swap happens once per showing.
		if (this.countLoading >= 3.8 || Config.NOADS || Config.DEBUG)
		{
			base.enabled = false;
			if (this.typeLoading == 0)
			{
				this.BtGo.SetActive(true);
				this.BtLoading.SetActive(false);
			}
			else
			{
				this.BtGoFUEL.SetActive(true);
				this.BtLoadingFUEL.SetActive(false);
			}
		}
		// The fill rises linearly, for example half full at 1.9 s. It still runs on the frame the
		// component disables itself.
		if (this.typeLoading == 1)
		{
			this.foregroundProgress.fillAmount = this.countLoading / 3.8f;
		}
	}

	public void showLoadingMission(bool yes, int type)
	{
		// typeLoading is stored before branching, so Update and the hide branch act on the new
		// type.
		base.GetComponentInParent<ManageDialog>().showLoadingMission(yes);
		this.typeLoading = type;
		if (yes)
		{
			if (this.typeLoading == 0)
			{
				this.UILoadingMission.SetActive(true);
				this.UIRefuel.SetActive(false);
				// Missions 1 and 41 share the first title. Any other Id uses entry Id - 1, so
				// mission 7 reads index 6.
				if (Config.currentMISSION.Id != 1 && Config.currentMISSION.Id != 41)
				{
					this.NbMission.text = FPLocalization.Instance.ArrayStrings["level_titles"][Config.currentMISSION.Id - 1];
				}
				else
				{
					this.NbMission.text = FPLocalization.Instance.ArrayStrings["level_titles"][0];
				}
				this.NameMission.text = string.Empty;
				// The stored value is the number of stars earned, mission 41's under mission 1; any
				// value from 3 up lights all three.
				int @int = PlayerPrefs.GetInt("mission_" + (Config.currentMISSION.Id == 41 ? 1 : Config.currentMISSION.Id), 0);
				if (@int == 0)
				{
					this.Star1.sprite = this.StarOff;
					this.Star2.sprite = this.StarOff;
					this.Star3.sprite = this.StarOff;
				}
				else if (@int == 1)
				{
					this.Star1.sprite = this.StarOn;
					this.Star2.sprite = this.StarOff;
					this.Star3.sprite = this.StarOff;
				}
				else if (@int == 2)
				{
					this.Star1.sprite = this.StarOn;
					this.Star2.sprite = this.StarOn;
					this.Star3.sprite = this.StarOff;
				}
				else
				{
					this.Star1.sprite = this.StarOn;
					this.Star2.sprite = this.StarOn;
					this.Star3.sprite = this.StarOn;
				}
				// Mission types 5, 19, 36 and 39 get a fixed third-star goal. Otherwise the goal
				// is built as message, sign, localized threshold and unit.
				if (Config.currentMISSION.Type == 5 && Config.currentMISSION.opt1 == 0f)
				{
					this.goalScore3.text = ": " + FPLocalization.Instance.GetTS("no_rings_touched");
				}
				else if (Config.currentMISSION.Type == 5 && Config.currentMISSION.opt1 == 1f)
				{
					this.goalScore3.text = ": No Grass touched";
				}
				else if (Config.currentMISSION.Type == 19 && Config.currentMISSION.opt1 == 1f)
				{
					this.goalScore3.text = ": Don't hurt the wolves";
				}
				else if (Config.currentMISSION.Type == 36)
				{
					this.goalScore3.text = ": " + FPLocalization.Instance.GetTS("landing_backwards");
				}
				else if (Config.currentMISSION.Type == 39)
				{
					this.goalScore3.text = ": " + FPLocalization.Instance.GetTS("correct_side_up");
				}
				else
				{
					this.goalScore3.text = string.Concat(new string[]
					{
						": ",
						Config.currentMISSION.starmsg,
						" ",
						Config.currentMISSION.starsigne3,
						" ",
						FPLocalization.Instance.NumberToLocalizedString(Config.currentMISSION.star3.ToString()),
						" ",
						Config.currentMISSION.starunite
					});
				}
				this.goalScore2.text = string.Concat(new string[]
				{
					": ",
					Config.currentMISSION.starmsg,
					" ",
					Config.currentMISSION.starsigne2,
					" ",
					FPLocalization.Instance.NumberToLocalizedString(Config.currentMISSION.star2.ToString()),
					" ",
					Config.currentMISSION.starunite
				});
				this.goalScore1.text = ": " + FPLocalization.Instance.GetTS("achive_the_mission");
				// Index 40 is mission 41, which reuses mission 1's set. Entry 0 is the objective
				// and entries 1 to 3 are the labels.
				int descriptionIndex = Config.currentMISSION.Id - 1;
				if (descriptionIndex == 40)
				{
					descriptionIndex = 0;
				}
				this.Label1.text = FPLocalization.Instance.ArrayStrings["level_description_" + descriptionIndex][1];
				this.Label2.text = FPLocalization.Instance.ArrayStrings["level_description_" + descriptionIndex][2];
				this.Label3.text = FPLocalization.Instance.ArrayStrings["level_description_" + descriptionIndex][3];
				this.Objective.text = FPLocalization.Instance.ArrayStrings["level_description_" + descriptionIndex][0];
				// The counters restart, so each showing gets the full 3.8 s and starts with no
				// dots.
				this.countLoading = 0f;
				this.countLoading2 = 0f;
				this.StepLoading = 0;
				this.BtGo.SetActive(false);
				this.BtLoading.SetActive(true);
				base.enabled = true;
				return;
			}
			// Audio stays paused for the whole refuel panel and resumes only when that panel is
			// hidden.
			AudioListener.pause = true;
			this.UILoadingMission.SetActive(false);
			this.UIRefuel.SetActive(true);
			// Distance shows one decimal. Speed is MaxSpeed times SpeedAdjust shown as a whole
			// number, so 50 x 1.2 shows 60.
			this.KMtext.text = FPLocalization.Instance.GetTS("total_dist") + " " + FPLocalization.Instance.NumberToLocalizedString(Config.DistanceKM.ToString("F1")) + " " + FPLocalization.Instance.GetTS("km");
			this.Speedtext.text = FPLocalization.Instance.GetTS("max_speed_tips") + " " + FPLocalization.Instance.NumberToLocalizedString((Config.MaxSpeed * Config.SpeedAdjust).ToString("F0")) + " " + FPLocalization.Instance.GetTS("km/h");
			this.Startext.text = FPLocalization.Instance.GetTS("bonus_stars_tips") + " " + FPLocalization.Instance.NumberToLocalizedString(PlayerPrefs.GetInt("findstars", 0).ToString()) + FPLocalization.Instance.NumberToLocalizedString(" / 10");
			this.countLoading = 0f;
			this.countLoading2 = 0f;
			this.StepLoading = 0;
			this.BtGoFUEL.SetActive(false);
			this.BtLoadingFUEL.SetActive(true);
			base.enabled = true;
			return;
		}
		else
		{
			// Hiding the mission panel needs nothing beyond the ManageDialog call above.
			if (this.typeLoading != 0)
			{
				AudioListener.pause = false;
				this.ShowInt();
			}
			return;
		}
	}

	private void ShowInt()
	{
		// An even count becomes odd and an odd one stays, so repeated calls add at most one.
		if (Config.nbMissionRefuel % 2 == 0)
		{
			Config.nbMissionRefuel++;
		}
	}

	[Header("LOADING MISSION")]
	public Text NbMission;

	public Text NameMission;

	public Text goalScore3;

	public Text goalScore2;

	public Text goalScore1;

	public Text Label1;

	public Text Label2;

	public Text Label3;

	public Text Objective;

	public Text Loading;

	public Image Star1;

	public Image Star2;

	public Image Star3;

	public Sprite StarOn;

	public Sprite StarOff;

	public GameObject BtGo;

	public GameObject BtLoading;

	public GameObject UILoadingMission;

	public GameObject UIRefuel;

	[Header("REFUEL")]
	public Image foregroundProgress;

	public GameObject BtGoFUEL;

	public GameObject BtLoadingFUEL;

	public Text LoadingFUEL;

	public Text KMtext;

	public Text Speedtext;

	public Text Startext;

	private float countLoading;

	private float countLoading2;

	private int StepLoading;

	private int typeLoading;
}
