/*
 * Exercises the pause, win, lost and loading screens of the FreeFlight1 scene by sending Harness
 * commands, then reading the static Config, PlayerPrefs, Time and AudioListener state and the
 * scene objects. Each test begins with Fly, which loads the scene, runs one frame and then sets
 * the mission, mission step and step, so the screens read values chosen by the test. "frames N"
 * commands advance the game, so effects that appear later, such as panels, sounds, star scaling
 * and the Go button, are checked only after a set number of frames. Statics such as Config.STARS,
 * PlayerPrefs keys and LigtoFastTraffic.desibleSpawn outlive a single command, and later
 * assertions in the same test build on the values earlier steps left.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class FlightTests : Harness
	{
		/// <summary>
		/// A property rather than a field, so each use calls Get again instead of keeping an object
		/// from before the next Fly.
		/// </summary>
		private static PauseGui Pause { get { return Get<PauseGui>("GUI/Pause"); } }

		/// <summary>
		/// Config is written only after the load and one frame, so these values are the ones the
		/// screens read. muteAll and NOADS are cleared so every test starts with both flags off,
		/// whatever an earlier test left.
		/// </summary>
		private void Fly(int missionId, int missionStep, int step)
		{
			Run("load FreeFlight1", "frames 1");
			Config.currentMISSION = Config.AllMissions.Find(m => m.Id == missionId);
			Config.MissionStep = missionStep;
			Config.Step = step;
			Config.muteAll = false;
			Config.NOADS = false;
		}

		[Fact]
		public void PauseStopsTheGameFillsTheDialogAndResumeRestoresTheStep()
		{
			Fly(5, 1, 1);
			string paused = Run("call GUI/Pause PauseGui.askForPause");
			Assert.Contains("PString.chaping()", paused);
			// Pausing from step 1 moves Config.Step to 3, and onClick_Resume below brings it back
			// to 1, so the pause keeps the step it interrupted.
			Assert.Equal(3, Config.Step);
			Assert.Equal(0f, Time.timeScale);
			Assert.True(AudioListener.pause);
			Assert.False(Active("AllControls"));
			// MissionStep 1 shows the retry-mission button and hides respawn; with MissionStep 0
			// in the next test, respawn and garage appear instead.
			Assert.True(Active("GUI/Canvas/PauseUI") && Active("GUI/Pause/buttonRetryMission") && Active("GUI/Pause/tutorialGyro"));
			Assert.False(Active("GUI/Pause/buttonRespawn"));
			Assert.False(Get<Button>("GUI/Pause/buttonGyro").enabled);
			Assert.Equal("PAUSE", Get<Write>("Main Camera").textPause.text);

			Run("call GUI/Pause PauseGui.onClick_Resume");
			Assert.Equal(1, Config.Step);
			Assert.Equal(1f, Time.timeScale);
			Assert.False(AudioListener.pause || Active("GUI/Canvas"));
			Assert.True(Active("AllControls"));

			Config.Step = 7;
			Config.muteAll = true;
			// Two pause requests in a row from step 7 end with Step at 0, and with muteAll on,
			// audio still ends up paused.
			Run("call GUI/Pause PauseGui.askForPause", "call GUI/Pause PauseGui.askForPause");
			Assert.Equal(0, Config.Step);
			Assert.True(AudioListener.pause);
		}

		[Fact]
		public void PauseOnlyMutesInSteps2And6AndIgnoresSteps8To10()
		{
			Fly(1, 0, 2);
			Run("call GUI/Pause PauseGui.askForPause");
			Assert.True(AudioListener.pause);
			Assert.Equal(2, Config.Step);
			Assert.False(Active("GUI/Canvas"));
			// Cleared by hand because the step 2 pause left the listener paused and no Fly runs
			// before the next request.
			AudioListener.pause = false;
			// Step 9 falls in the ignored range 8 to 10, so neither audio nor the dialog may
			// change.
			Config.Step = 9;
			Run("call GUI/Pause PauseGui.askForPause");
			Assert.False(AudioListener.pause || Active("GUI/Canvas"));
			// Step 0 opens the full dialog, now with respawn, garage and an enabled gyro button,
			// unlike mission 5 at MissionStep 1 in the test above.
			Config.Step = 0;
			Run("call GUI/Pause PauseGui.askForPause");
			Assert.True(Active("GUI/Pause/buttonRespawn") && Active("GUI/Pause/buttonGarage") && Get<Button>("GUI/Pause/buttonGyro").enabled);
		}

		[Fact]
		public void ControlModesAndQualityThirdsAreAppliedAndSaved()
		{
			Fly(1, 0, 0);
			// Tilt is nonzero, so the roll of 0 checked after the gyro choice is not simply the
			// result of zero tilt.
			Get<InputGyro>("Player").tilt = 0.3f;
			Run("call GUI/Pause PauseGui.askForPause", "call GUI/Pause PauseGui.onClick_ControlGYRO");
			Assert.Same(Pause.ctrlGYRO1, Pause.imgCtrlGyro.sprite);
			Assert.False(Get<ManageGUI>("GuiControl").guiRightPad.gameObject.activeSelf);
			Assert.True(Active("GUI/Pause/buttonResetGyro"));
			// Gyro mode is saved as pad 2. The Fly that follows reloads the scene, and the right
			// pad still being hidden shows that the saved mode survives the reload.
			Assert.Equal(2, PlayerPrefs.GetInt("pad"));
			Assert.Equal(0f, Get<InputGyro>("Player").roll);
			Fly(1, 0, 0);
			Assert.False(Get<ManageGUI>("GuiControl").guiRightPad.gameObject.activeSelf);
			Run("call GUI/Pause PauseGui.askForPause", "call GUI/Pause PauseGui.onClick_ControlHARD");
			// Hard control shows as Mode 2-3, sets Config.PadMode to 1 and brings the right pad
			// back.
			Assert.Equal("Control : Mode 2-3", Pause.textControl.text);
			Assert.True(Get<ManageGUI>("GuiControl").guiRightPad.gameObject.activeSelf);
			Assert.Equal(1, Config.PadMode);

			float[] cull = Get<Camera>("Main Camera").layerCullDistances;
			// The slider is read in thirds. 0.2 gives quality -1, labelled fast, with a cull
			// distance of 150 on layer 9. 0.9 gives quality 1, with 600 on layer 9 and 400 on
			// layer 10. 0.5 gives 0, with 300 on layer 9.
			Pause.sliderQuality.value = 0.2f;
			Run("call GUI/Pause PauseGui.onClick_Quality");
			Assert.Equal(-1, PlayerPrefs.GetInt("quality"));
			Assert.Equal("Quality: fast", Pause.textQuality.text);
			Assert.Equal(150f, Get<Camera>("Main Camera").layerCullDistances[9]);
			Pause.sliderQuality.value = 0.9f;
			Run("call GUI/Pause PauseGui.onClick_Quality");
			Assert.Equal(1f, Get<ManageQuality>("Fps").quality);
			Assert.Equal(600f, Get<Camera>("Main Camera").layerCullDistances[9]);
			Assert.Equal(400f, Get<Camera>("Main Camera").layerCullDistances[10]);
			Pause.sliderQuality.value = 0.5f;
			Run("call GUI/Pause PauseGui.onClick_Quality");
			Assert.Equal(0, Config.Quality);
			Assert.Equal(300f, Get<Camera>("Main Camera").layerCullDistances[9]);
		}

		[Fact]
		public void PauseExitsGoThroughTheMissionsAndLoadWithNormalTime()
		{
			Fly(3, 1, 1);
			// canFly is cleared first, so the check after Retry shows that Retry sets it again.
			Get<HelicopterController>("Player").canFly = false;
			Run("call GUI/Pause PauseGui.askForPause", "call GUI/Pause PauseGui.onClick_Retry");
			Assert.True(Get<HelicopterController>("Player").canFly);
			// Retry returns MissionStep to 0 and timeScale to 1, although the pause had set
			// timeScale to 0.
			Assert.Equal(0, Config.MissionStep);
			Assert.Equal(1f, Time.timeScale);

			// Put back to 1 because Retry reset it. RetryMission then shows the loading page for
			// the current mission, titled Mission 3.
			Config.MissionStep = 1;
			Run("call GUI/Pause PauseGui.askForPause", "call GUI/Pause PauseGui.onClick_RetryMission");
			Assert.True(Active("GUI/Canvas/LoadingMission"));
			Assert.Equal("Mission 3", Get<LoadingMissionGui>("GUI/Loading").NbMission.text);

			Run("call GUI/Pause PauseGui.askForPause");
			// The garage exit is seen in the output as a LoadScene call, and time must be running
			// again even though the pause had stopped it.
			Assert.Contains("SceneManager.LoadScene Garage", Run("call GUI/Pause PauseGui.onClick_GarageGameplay"));
			Assert.Equal(1f, Time.timeScale);
			// Fly restores the scene and mission state before the Home exit is tried; Home loads
			// Menu and clears currentMISSION.
			Fly(3, 1, 1);
			Run("call GUI/Pause PauseGui.askForPause");
			Assert.Contains("Scene loaded: Menu", Run("call GUI/Pause PauseGui.onClick_Home"));
			Assert.Null(Config.currentMISSION);
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void WinSavesTheBestStarsAndAddsOnlyTheImprovement()
		{
			Fly(3, 1, 1);
			// Worked numbers: the best so far is 1 star, and a 2-star win saves 2 and adds only
			// the difference, so STARS goes from 10 to 11.
			PlayerPrefs.SetInt("mission_3", 1);
			Config.STARS = 10;
			Config.winNbStar = 2;
			Config.winScore = "4";
			Assert.Contains("AudioSource.Play audioWin", Run("call GUI/Win WinGui.showWin true"));
			// Straight after showWin the Canvas is still hidden. The win panel and IASi6 are
			// checked only after 55 frames.
			Assert.False(Active("GUI/Canvas"));
			Run("frames 55");
			WinGui win = Get<WinGui>("GUI/Win");
			Assert.True(Active("GUI/Canvas/WinUI") && Active("GUI/Win/IASi6"));
			Assert.Equal("Mission complete", Get<Write>("Main Camera").textMission.text);
			Assert.Equal(2, PlayerPrefs.GetInt("mission_3"));
			Assert.Equal(11, Config.STARS);
			Assert.Equal(11, PlayerPrefs.GetInt("stars"));
			Assert.Equal("Wolves out : 4 wolves", win.myScore.text);
			Assert.Same(win.StarOn, win.Star2.sprite);
			Assert.Same(win.StarOff, win.Star3.sprite);
			// Star1 starts at scale 0. The star sound plays within the next 25 frames, and after
			// 60 more the star is at full scale and WinGui has switched itself off.
			Assert.Equal(0f, win.Star1.rectTransform.localScale.x);
			Assert.Contains("AudioSource.Play audioStar", Run("frames 25"));
			Run("frames 60");
			Assert.Equal(1f, win.Star1.rectTransform.localScale.x);
			Assert.False(win.enabled);

			// Mission 41 stores its stars under mission_1, not mission_41. The test expects no
			// earlier mission_1 record, so 3 stars add 3 and STARS goes from 11 to 14. A later
			// 1-star win changes neither value.
			Config.currentMISSION = Config.AllMissions.Find(m => m.Id == 41);
			Config.winNbStar = 3;
			Run("call GUI/Win WinGui.showWin true", "frames 55");
			Assert.Equal(3, PlayerPrefs.GetInt("mission_1"));
			Assert.False(PlayerPrefs.HasKey("mission_41"));
			Assert.Equal(14, Config.STARS);
			Config.winNbStar = 1;
			Run("call GUI/Win WinGui.showWin true", "frames 55");
			Assert.Equal(14, Config.STARS);
			Assert.Equal(3, PlayerPrefs.GetInt("mission_1"));

			// Set to 1 so the check after showWin false shows that hiding resets it to 0.
			Config.menHangar = 1;
			Run("call GUI/Win WinGui.showWin false");
			Assert.False(Active("GUI/Canvas") || Active("GUI/Win/IASi6"));
			Assert.Equal(0, Config.menHangar);
			// After reloading to Menu, the mission and star totals must still be in PlayerPrefs.
			Run("load Menu", "frames 1");
			Assert.Equal(3, PlayerPrefs.GetInt("mission_1"));
			Assert.Equal(14, PlayerPrefs.GetInt("stars"));
		}

		[Fact]
		public void GoalTextsFollowTheMissionType()
		{
			Fly(1, 1, 1);
			WinGui win = Get<WinGui>("GUI/Win");
			LoadingMissionGui loading = Get<LoadingMissionGui>("GUI/Loading");
			var expected = new (int id, string goal)[] {
				(1, ": No ring touched"), (2, ": No Grass touched"), (3, ": Don't hurt the wolves"),
				(6, ": Land backwards"), (7, ": Keep the load upright"), (8, ": Stars >= 3 stars") };
			// Each mission id has its own third goal, and the win and loading pages must agree on
			// it. The first two goals are shared by all missions and are checked once after the
			// loop, against the last mission.
			foreach (var (id, goal) in expected)
			{
				Config.currentMISSION = Config.AllMissions.Find(m => m.Id == id);
				// The trailing 0 picks the mission page; the refuel test passes 1 for the refuel
				// screen.
				Run("call GUI/Win WinGui.showWin true", "frames 55", "call GUI/Loading LoadingMissionGui.showLoadingMission true 0");
				Assert.Equal(goal, win.goalScore3.text);
				Assert.Equal(goal, loading.goalScore3.text);
			}
			Assert.Equal(": Stars >= 2 stars", loading.goalScore2.text);
			Assert.Equal(": Complete the mission", win.goalScore1.text);
		}

		[Fact]
		public void LostOffersRetryOrRespawnByMissionStepAndAlternatesTheInterstitialFlag()
		{
			Fly(3, 1, 5);
			Run("call GUI/Lost LostGui.showLost true");
			Assert.False(Active("GUI/Canvas"));
			// The lost panel and the Lost sound come only after 55 frames.
			string shown = Run("frames 55");
			Assert.Contains("AudioSource.Play Lost", shown);
			LostGui lost = Get<LostGui>("GUI/Lost");
			Assert.True(Active("GUI/Canvas/LostUI") && lost.myBTAbortMission.activeSelf);
			// MissionStep 1 offers Retry mission with the abort button; after MissionStep is set
			// to 0, the same button reads Respawn and abort is hidden.
			Assert.Equal("Retry mission", lost.myRetry.text);
			Assert.Equal("Mission failed", Get<Write>("Main Camera").textMission.text);
			Config.MissionStep = 0;
			Run("call GUI/Lost LostGui.showLost true", "frames 55");
			Assert.Equal("Respawn", lost.myRetry.text);
			Assert.False(lost.myBTAbortMission.activeSelf);

			// Each showLost false flips failedLevelInt. From false with menHangar 1, the first
			// call gives true and keeps 1. The second call gives false and resets menHangar to 0.
			Config.failedLevelInt = false;
			Config.menHangar = 1;
			Run("call GUI/Lost LostGui.showLost false");
			Assert.True(Config.failedLevelInt);
			Assert.Equal(1, Config.menHangar);
			Run("call GUI/Lost LostGui.showLost false");
			Assert.False(Config.failedLevelInt);
			Assert.Equal(0, Config.menHangar);

			// Set first, so the Home exit can be seen to clear it.
			LigtoFastTraffic.desibleSpawn = true;
			string home = Run("call GUI/Lost LostGui.onClick_Home");
			Assert.Contains("Scene loaded: Menu", home);
			Assert.False(LigtoFastTraffic.desibleSpawn);
		}

		[Fact]
		public void LoadingAMissionFillsItsPageAndShowsGoAfterTheWait()
		{
			Fly(3, 1, 0);
			// Two saved stars light Star2 and leave Star3 off on the page.
			PlayerPrefs.SetInt("mission_3", 2);
			LoadingMissionGui loading = Get<LoadingMissionGui>("GUI/Loading");
			// After 15 frames the page shows the mission texts and a Loading label while Go stays
			// hidden. After 180 more, Go appears and the component is disabled.
			Run("call GUI/Loading LoadingMissionGui.showLoadingMission true 0", "frames 15");
			Assert.True(Active("GUI/Canvas/LoadingMission") && Active("GUI/Loading/UILoadingMission"));
			Assert.Equal("Mission 3", loading.NbMission.text);
			Assert.Equal("Chase the wolves out of the valley.", loading.Objective.text);
			Assert.Equal("All must leave.", loading.Label3.text);
			Assert.Same(loading.StarOn, loading.Star2.sprite);
			Assert.Same(loading.StarOff, loading.Star3.sprite);
			Assert.StartsWith("Loading", loading.Loading.text);
			Assert.False(loading.BtGo.activeSelf);
			Run("frames 180");
			Assert.True(loading.BtGo.activeSelf);
			Assert.False(loading.enabled);

			Config.currentMISSION = Config.AllMissions.Find(m => m.Id == 41);
			// With NOADS set, one frame is enough for Go to show, so the wait seen above does not
			// apply.
			Config.NOADS = true;
			PlayerPrefs.SetInt("mission_1", 1);
			Run("call GUI/Loading LoadingMissionGui.showLoadingMission true 0", "frames 1");
			Assert.Equal("Mission 1", loading.NbMission.text);
			Assert.Same(loading.StarOn, loading.Star1.sprite);
			Assert.Same(loading.StarOff, loading.Star2.sprite);
			Assert.Equal("Fly through every ring.", loading.Objective.text);
			Assert.True(loading.BtGo.activeSelf);
			// Cleared again because it is static and would otherwise carry into whatever runs
			// next.
			Config.NOADS = false;
		}

		[Fact]
		public void TheRefuelScreenPausesAudioFillsItsBarAndResumesOnClose()
		{
			Fly(1, 0, 0);
			Config.nbMissionRefuel = 0;
			LoadingMissionGui loading = Get<LoadingMissionGui>("GUI/Loading");
			Run("call GUI/Loading LoadingMissionGui.showLoadingMission true 1");
			Assert.True(AudioListener.pause);
			Assert.True(Active("GUI/Loading/UIRefuel"));
			Assert.False(Active("GUI/Loading/UILoadingMission"));
			Assert.Equal("Total distance: 0.0 km", loading.KMtext.text);
			Run("frames 95");
			// 95 frames fill the bar to about half, so a full fill takes roughly 190 frames, which
			// fits Go being shown after 195 in all.
			Assert.InRange(loading.foregroundProgress.fillAmount, 0.49f, 0.51f);
			Assert.StartsWith("REFUELING", loading.LoadingFUEL.text);
			Run("frames 100");
			Assert.True(loading.BtGoFUEL.activeSelf);
			// Closing in the same refuel mode resumes audio and counts one more refuel, taking
			// nbMissionRefuel from 0 to 1.
			Run("call GUI/Loading LoadingMissionGui.showLoadingMission false 1");
			Assert.False(AudioListener.pause);
			Assert.Equal(1, Config.nbMissionRefuel);
		}
	}
}
