/*
 * Drives the main menu scene `Menu46` through the harness. `LoadMenu` clears `menHangar` and
 * `NOADS` before every load. The tests check panel switching with its matching background sprite,
 * and the ads panel shown on every second return. They also cover the quit and rate buttons,
 * option toggles saved to `PlayerPrefs`, async map loading and the lock on map 2. The remaining
 * tests cover the launch statistics request, the coin grant, the ad consent panel and overlays
 * that persist across scenes.
 */
using System.Threading;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class MenuTests : Harness
	{
		private Menu46 Menu { get { return Get<Menu46>("Menu"); } }

		private string LoadMenu()
		{
			Config.menHangar = 0;
			Config.NOADS = false;
			return Run("load Menu", "frames 1");
		}

		[Fact]
		public void StartFillsTheTextsAndPanelsSwitchWithTheirBackground()
		{
			Config.STARS = 12;
			LoadMenu();
			Assert.Equal("Total distance: 0.0 km", Menu.KMtext.text);
			Assert.Equal(": 12", Menu.StarNbLabel.text);
			Assert.True(Active("Menu/uiMenu") && Active("Player"));

			Run("call Menu Menu46.onClickOption");
			Assert.True(Active("Menu/uiOption"));
			Assert.False(Active("Menu/uiMenu"));
			// Each panel swaps the shared background: `background2` for options, `background4` for
			// the choose panel and `background1` back on the main menu.
			Assert.Same(Menu.background2, Menu.background.sprite);
			Run("key Escape", "frames 1");
			Assert.True(Active("Menu/uiMenu"));

			Run("call Menu Menu46.openChoose");
			Assert.True(Active("Menu/chooseUI"));
			Assert.Same(Menu.background4, Menu.background.sprite);
			Run("call Menu Menu46.backChoose");
			Assert.False(Active("Menu/chooseUI"));
			Assert.Same(Menu.background1, Menu.background.sprite);

			// Escape on the main menu itself calls the platform exit hook instead of changing
			// panels.
			Assert.Contains("U3DToAndroidExit", Run("key Escape", "frames 1"));
		}

		[Fact]
		public void EverySecondReturnToTheMenuShowsTheAdsPanelForOneAndAHalfSeconds()
		{
			LoadMenu();
			Assert.True(Active("Menu/uiMenu"));
			// The menu alternates: the second load shows the ads panel and the third shows the
			// menu again. The panel is still up after 71 frames and gone after 81, which brackets
			// its 1.5 seconds.
			Run("load Menu", "frames 1");
			Assert.True(Active("Menu/uiAds"));
			Assert.False(Active("Menu/uiMenu"));
			Run("frames 70");
			Assert.True(Active("Menu/uiAds"));
			Run("frames 10");
			Assert.True(Active("Menu/uiMenu"));
			Run("load Menu", "frames 1");
			Assert.True(Active("Menu/uiMenu"));
		}

		[Fact]
		public void QuitButtons()
		{
			LoadMenu();
			Assert.Contains("Application.Quit", Run("call Menu Menu46.onClickQuitYes"));
			// Rating opens the store page built from `Config.BundleID` and saves "already_rate" as
			// 1.
			Assert.Contains("market://details?id=" + Config.BundleID, Run("call Menu Menu46.onClickQuitRate"));
			Assert.Equal(1, PlayerPrefs.GetInt("already_rate"));
			// "No" returns to the main menu even when the options panel was open.
			Run("call Menu Menu46.onClickOption", "call Menu Menu46.onClickQuitNo");
			Assert.True(Active("Menu/uiMenu"));
		}

		[Fact]
		public void SoundAndLeftHandTogglesSetConfigAndTheirKeys()
		{
			LoadMenu();
			Run("set Menu/optSound Toggle.isOn true");
			Assert.True(Config.muteAll && AudioListener.pause);
			Assert.Equal(1, PlayerPrefs.GetInt("muteall"));
			Run("set Menu/optSound Toggle.isOn false");
			Assert.False(Config.muteAll || AudioListener.pause);
			Assert.Equal(0, PlayerPrefs.GetInt("muteall"));

			Run("set Menu/optLefthand Toggle.isOn true");
			Assert.True(Config.leftHand);
			Assert.Equal(1, PlayerPrefs.GetInt("lefthand"));

			// Sound is muted, saved and the listener unpaused by hand. Reloading then restores
			// both the toggle and the pause from the "muteall" key.
			Run("set Menu/optSound Toggle.isOn true");
			AudioListener.pause = false;
			LoadMenu();
			Assert.True(Menu.optSound.isOn && AudioListener.pause);
		}

		[Fact]
		public void MapOneLoadsAsyncAndGoActivatesItAfterTheWait()
		{
			LoadMenu();
			// Map 1 starts an async load and shows the loading panel. Go appears only after 200
			// frames in all, and pressing it activates the loaded scene.
			string loading = Run("call Menu Menu46.clickMap1", "frames 15");
			Assert.Contains("Application.LoadLevelAsync FreeFlight1", loading);
			Assert.True(Active("Menu/uiLoading"));
			Assert.StartsWith("Loading", Menu.Loading.text);
			Assert.False(Active("Menu/BtGo"));
			Run("frames 185");
			Assert.True(Active("Menu/BtGo"));
			Assert.False(Active("Menu/BtLoading"));
			Assert.Contains("Scene loaded: FreeFlight1", Run("call Menu Menu46.onClickPlay"));
		}

		[Fact]
		public void WithoutAdsGoShowsAtOnceAndAbortReturnsToTheMenu()
		{
			LoadMenu();
			// The harness refuses to set `NOADS`, so the test sets it directly and resets it at
			// the end.
			Assert.Contains("Refused", Run("set Config.NOADS true"));
			Assert.False(Config.NOADS);
			Config.NOADS = true;
			// Without ads, Go shows within two frames. Aborting lets the map finish loading and
			// then loads the menu again.
			Run("call Menu Menu46.clickMap1", "frames 2");
			Assert.True(Active("Menu/BtGo"));
			string abort = Run("call Menu Menu46.onClickPlayAbort");
			Assert.True(abort.IndexOf("Scene loaded: FreeFlight1") < abort.IndexOf("Scene loaded: Menu"));
			Assert.Equal("Menu", Engine.ActiveScene);
			Config.NOADS = false;
		}

		[Fact]
		public void MapTwoOpensTheUnlockPanelUntilUnlocked()
		{
			LoadMenu();
			Run("call Menu Menu46.clickMap2");
			Assert.True(Active("Menu/selectlevelPanel"));
			Assert.DoesNotContain("LoadLevelAsync", Run("frames 1"));
			// The unlock callback is refused as a harness command but can be called directly.
			// After that, map 2 loads straight away.
			Assert.Contains("Refused", Run("call Menu Menu46.lLockScenceCallBack"));

			Menu.lLockScenceCallBack();
			Assert.Contains("Application.LoadLevelAsync FreeFlight2", Run("call Menu Menu46.clickMap2"));
			// On a fresh menu, `shure` runs `Openopposdk()`, starts the map 2 load and hides the
			// select panel.
			string shure = Run("load Menu", "frames 1", "call Menu Menu46.shure");
			Assert.Contains("Openopposdk()", shure);
			Assert.Contains("Application.LoadLevelAsync FreeFlight2", shure);
			Assert.False(Active("Menu/selectlevelPanel"));
		}

		[Fact]
		public void LaunchStatAppliesTheAnswersProviderAndFrequency()
		{
			// `StatOnce` is cleared so each load sends the launch request. With no server
			// configured it fails with "Stat Error".
			Config.StatOnce = false;
			Config.DEBUG = true;
			Assert.Contains("Stat Error", LoadMenu());

			Config.StatOnce = false;
			Config.PubHz = 2;
			// Configures the harness's stats server to answer provider 7 and frequency 4. The host
			// list is cleared at the end so other tests see no server.
			Run("stats www.studio-stats.example 7 4");
			string stat = LoadMenu();
			// The answer arrives asynchronously, so the test polls up to 200 times, sleeping 10 ms
			// between frames, until the provider changes.
			for (int i = 0; i < 200 && Config.PubProvider != 7; i++) { Thread.Sleep(10); stat += Run("frames 1"); }
			Assert.Contains("Stat Ok : FirstLaunch", stat);
			Assert.Equal(7, Config.PubProvider);
			Assert.Equal(7, PlayerPrefs.GetInt("pubprovider"));
			Assert.Equal(4, Config.PubHz);
			// The recorded request carries "new=1", marking a first launch.
			Assert.Contains("new=1", Run("stats"));
			Config.DEBUG = false;
			WWW.hosts.Clear();
		}

		[Fact]
		public void GetCoinGrantsStarsOnlyWithTheToggleOff()
		{
			LoadMenu();
			Config.STARS = 5;
			// With the toggle on, `getCoin` takes the "addCoins" path, grants no stars and leaves
			// the coin panel hidden. With it off, 1000 stars are added to `Config.STARS`.
			Menu.togs.isOn = true;
			Assert.Contains("addCoins", Run("call Menu Menu46.getCoin"));
			Assert.Equal(5, Config.STARS);
			Assert.False(Active("Menu/CoinPanel"));
			Menu.togs.isOn = false;
			Run("call Menu Menu46.getCoin");
			Assert.Equal(1005, Config.STARS);
			Assert.Equal(1000, PlayerPrefs.GetInt("stars"));
			// Both link buttons open their external pages through `Application.OpenURL`.
			Assert.Contains("Application.OpenURL https://www.facebook.com/", Run("call Menu Menu46.onClickFB"));
			Assert.Contains("Application.OpenURL https://play.google.com/", Run("call Menu Menu46.moreGames"));
		}

		[Fact]
		public void ConsentToggleManageAndContinueStoreTheChoice()
		{
			LoadMenu();
			Run("call Personalisation PersonalisationManager.OnManageClicked");
			Assert.True(Active("Personalisation/toggleObj"));
			// Toggling off and continuing opts out, saves "person" as 1, shows the decline labels
			// and hides the menu objects.
			Run("call Personalisation PersonalisationManager.OnToggleClicked", "call Personalisation PersonalisationManager.OnContinueClicked");
			Assert.False(Config.hasOptedIntoPersonalisedAds);
			Assert.Equal(1, PlayerPrefs.GetInt("person"));
			Assert.True(Active("Personalisation/toggleDisabledLabel") && Active("Personalisation/continueDeclineLabel"));
			Assert.False(Active("Personalisation/menuObjects"));
			// On the next load the menu objects are back. Continuing without toggling opts in and
			// saves "person" as 0.
			LoadMenu();
			Assert.True(Active("Personalisation/menuObjects"));
			Run("call Personalisation PersonalisationManager.OnContinueClicked");
			Assert.True(Config.hasOptedIntoPersonalisedAds);
			Assert.Equal(0, PlayerPrefs.GetInt("person"));
		}

		[Fact]
		public void OverlaysAreMadeOnceKeptAcrossLoadsAndTheirButtonsAnswerATap()
		{
			LoadMenu();
			Run("frames 1", "load FreeFlight1", "load Menu", "frames 2");
			// The overlay object is created only once and survives scene loads, so exactly one
			// "MyTTt" exists.
			Assert.Single(Engine.Objects, o => o.name == "MyTTt");
			string shown = Run("call MyTTt MyTweent.sse3", "call MyTTs MyTweens.sse2", "frames 1");
			Assert.Contains("GUI.Button \"更多精彩\"", shown);
			Assert.Contains("GUI.Button \"客服邮箱;support@studio.example\"", shown);
			// Each tap is a press and release on a shown button. The first button runs
			// `Openopposdks()` and the second logs its own message. After `hhe3` and `hhe2` no
			// buttons are drawn, so the same tap does nothing.
			string tapped = Run("mouse down 100 160", "frames 1", "mouse up 100 160", "frames 1");
			Assert.Contains("Openopposdks()", tapped);
			Assert.Contains("转到opposdk", Run("mouse down 100 240", "frames 1", "mouse up 100 240", "frames 1"));
			Assert.DoesNotContain("GUI.Button", Run("call MyTTt MyTweent.hhe3", "call MyTTs MyTweens.hhe2", "frames 1", "mouse down 100 160", "frames 1", "mouse up 100 160", "frames 1"));
		}
	}
}
