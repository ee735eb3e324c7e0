/*
 * Exercises the garage scene through the harness: `Open` resets the static `Config` and
 * `GarageAnalytics` state and loads the scene, and `GoTo` steps the carousel forward. Each test
 * then drives the live `CamGarage` and checks several things. These are its texts and dots, the
 * model swap animation, the orbiting camera, the lock panels, star purchases, the colour wheel and
 * leaving the scene. Saved state is checked through `PlayerPrefs`.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class GarageTests : Harness
	{
		private static CamGarage Garage { get { return Get<CamGarage>("Garage"); } }

		/// <summary>Opens the garage on the first launch, or that many days after it.</summary>
		private void Open(double daysSinceFirstLaunch = 0, int stars = 0)
		{
			double seconds = (DateTime.UtcNow - new DateTime(2010, 1, 1)).TotalSeconds - daysSinceFirstLaunch * 86400;
			if (daysSinceFirstLaunch > 0) PlayerPrefs.SetString("secfirstlaunch", seconds.ToString());
			Config.CAR = 1;
			Config.STARS = stars;
			GarageAnalytics.heliName = 0;
			GarageAnalytics.startSession = true;
			Run("load Garage", "frames 1");
		}

		/// <summary>
		/// Model numbers are one-based and `currentCar` is zero-based, so `GoTo(5)` stops at index
		/// 4. It only moves forward and does nothing if the carousel is already at or past the
		/// target. Twenty frames per step give each swap time to finish.
		/// </summary>
		private void GoTo(int model)
		{
			while (Garage.currentCar < model - 1) Run("call Garage CamGarage.NextCar", "frames 20");
		}

		[Fact]
		public void BrowsingSwapsModelsMovesTheDotsAndStopsAtBothEnds()
		{
			PlayerPrefs.SetFloat("visitedGarage", 1f);
			PlayerPrefs.SetInt("VisitGarageCount", 4);
			GarageAnalytics.visitedGarage = false;
			Open();
			Assert.Equal(5, PlayerPrefs.GetInt("VisitGarageCount"));
			Assert.Equal("Scout", Garage.carName.text);
			// The fill bar shows a per-model value: 0.4 for the first model and 0.5 for the
			// second.
			Assert.Equal(0.4f, Garage.progressAcc.m_Fill.fillAmount, 3);
			// At the first model `PreviousCar` keeps index 0 instead of wrapping.
			Run("call Garage CamGarage.PreviousCar", "frames 20");
			Assert.Equal(0, Garage.currentCar);
			// Two frames into a swap both models are shown and the incoming one is still below
			// half scale. Ten more frames finish the swap.
			Run("call Garage CamGarage.NextCar", "frames 2");
			Assert.True(Active("Heli1") && Active("Heli2"));
			Assert.InRange(Engine.FindAny("Heli2").transform.localScale.x, 0f, 0.5f);
			Run("frames 10");
			Assert.False(Active("Heli1"));
			Assert.Equal(1f, Engine.FindAny("Heli2").transform.localScale.x);
			// The dot for the current index gets `pointOn` and the others get `pointOff`.
			Assert.Same(Garage.pointOn, Garage.allPoints[1].sprite);
			Assert.Same(Garage.pointOff, Garage.allPoints[0].sprite);
			Assert.Equal("Ranger", Garage.carName.text);
			Assert.Equal(0.5f, Garage.progressAcc.m_Fill.fillAmount, 3);
			GoTo(5);
			// One step past the last model keeps index 4.
			Run("call Garage CamGarage.NextCar", "frames 20");
			Assert.Equal(4, Garage.currentCar);
			Assert.True(Active("Heli5"));
		}

		[Fact]
		public void TheCameraSpinsWhenIdleAndADragTurnsItWithThePitchClamped()
		{
			Open();
			Transform camera = Engine.FindAny("Garage").transform;
			Vector3 before = camera.position;
			Run("frames 10");
			Assert.NotEqual(before, camera.position);
			// While idle the camera orbits at a fixed 5.6 units from (0, 0.5, 0).
			Assert.Equal(5.6f, Vector3.Distance(camera.position, new Vector3(0f, 0.5f, 0f)), 3);
			// A drag far enough to hit the pitch limit gives the clamped height. Dragging further
			// the same way leaves it unchanged, and dragging back lowers it.
			Run("mouse down 300 300", "frames 1", "mouse hold 300 -1000", "frames 1");
			float clamped = camera.position.y;
			Run("mouse hold 300 -3000", "frames 1");
			Assert.Equal(clamped, camera.position.y, 3);
			Run("mouse hold 300 3000", "frames 1");
			Assert.True(camera.position.y < clamped);
			before = camera.position;
			// The camera keeps moving after the button is released.
			Run("mouse up 300 3000", "frames 1", "frames 5");
			Assert.NotEqual(before, camera.position);
		}

		[Fact]
		public void UnlockRulesGoMapThenTimeThenDateThenStars()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			// The culture is switched for the duration of the test and restored in `finally`, so
			// later tests keep theirs.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				Run("load Menu", "frames 1");
				Open();
				Assert.Equal(1, PlayerPrefs.GetInt("car"));
				GoTo(2);
				// Model 2 shows the star lock with its price of 10. Browsing a locked model never
				// changes `Config.CAR`.
				Assert.True(Active("Garage/gameobjectLock") && Active("Garage/gameobjectLock/starUnlock"));
				Assert.Equal("or 10", Garage.txtStarU.text);
				Assert.Equal(1, Config.CAR);

				GoTo(3);
				Assert.True(Active("Garage/gameobjectLockTime"));
				// On first launch the time lock counts down from just under 48 hours. The 2.5 days
				// passed to `Open` later are past that, so model 3 unlocks.
				Assert.StartsWith("47 : 59 : 5", Garage.txtTimeUnlock.text);
				GoTo(4);
				Assert.True(Active("Garage/gameObjectLockMap"));
				// The map lock hides the star price, so that model cannot be bought with stars.
				Assert.False(Active("Garage/gameobjectLock/starUnlock"));
				Assert.Equal("Win every mission of map 1", Garage.txtMapUnlock.text);
				GoTo(5);
				Assert.True(Active("Garage/gameobjectLockDate"));
				Assert.Equal(1, Config.CAR);

				Open(2.5);
				GoTo(3);
				Assert.False(Active("Garage/gameobjectLockTime"));
				Assert.Equal(3, Config.CAR);
				Assert.Equal(3, PlayerPrefs.GetInt("car"));
				// Every mission except 41 is marked won, and model 4 still unlocks. Selecting it
				// also saves its texture's red channel to "color-r".
				foreach (Mission m in Config.AllMissions) if (m.Id != 41) PlayerPrefs.SetInt("mission_" + m.Id, 1);
				GoTo(4);
				Assert.Equal(4, Config.CAR);
				Assert.Equal(Get<CarInfo>("Heli4").MainTexture.color.r, PlayerPrefs.GetFloat("color-r"));
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void StarsBuyAModelOrTheToastSaysTheyAreShort()
		{
			// Five stars are short of the 10 that model 2 costs. The attempt still sends the
			// analytics event and shows a toast, which is gone after 160 frames.
			Open(0, 5);
			GoTo(2);
			string shortOf = Run("call Garage CamGarage.clickStarCar");
			Assert.Contains("garage_buy_stars model 2", shortOf);
			Assert.True(Active("Toast/message"));
			Assert.Equal("You need more stars", Get<Toast>("Toast").message.text);
			Run("frames 160");
			Assert.False(Active("Toast/message"));
			Assert.Equal(1, Config.CAR);

			// With 12 stars the purchase leaves 12 − 10 = 2. That balance is saved, shown and kept
			// after leaving and reloading the menu. The model gets its "iap-ranger" flag, and its
			// lock stays hidden after browsing away and back.
			Config.STARS = 12;
			Run("call Garage CamGarage.clickStarCar");
			Assert.Equal(2, Config.STARS);
			Assert.Equal(2, PlayerPrefs.GetInt("stars"));
			Assert.Equal("2", Garage.txtStars.text);
			Assert.Equal(2, Config.CAR);
			Assert.Equal(1, PlayerPrefs.GetInt("iap-ranger"));
			Assert.False(Active("Garage/gameobjectLock"));
			Run("call Garage CamGarage.PreviousCar", "frames 20", "call Garage CamGarage.NextCar", "frames 20");
			Assert.False(Active("Garage/gameobjectLock"));
			// The harness answers "Refused" when a command is not allowed to run.
			Assert.Contains("Refused", Run("call Garage CamGarage.BuyAllCallBack"));
			Run("call Garage CamGarage.Invoke BuyAllCallBack 0", "call Garage CamGarage.SendMessage BuyBuyCallBack", "frames 1");
			Assert.Contains("Refused", Run("set Heli5 CarInfo.StarToUnlock 0"));
			Config.STARS = 25;
			// Model 3 is time-locked, so a star purchase there is refused and the 25 stars are
			// untouched.
			GoTo(3);
			Assert.Contains("Refused", Run("call Garage CamGarage.clickStarCar"));
			Assert.Equal(25, Config.STARS);
			GoTo(5);
			Run("call Garage CamGarage.clickStarCar");
			// Buying at model 5 adds no new "iap-" key, so "iap-ranger" stays the only one.
			Assert.Equal(new[] { "iap-ranger" }, PlayerPrefs.All.Select(p => p.Key).Where(k => k.StartsWith("iap-")));
			Run("load Menu", "frames 1");
			Assert.Equal(1, PlayerPrefs.GetInt("iap-ranger"));
			Assert.Equal(2, PlayerPrefs.GetInt("stars"));
		}

		[Fact]
		public void PressingTheWheelEnlargesItAndPicksThePixelIntoTheModel()
		{
			// The per-model colour key is applied to that model's texture when the garage opens.
			PlayerPrefs.SetFloat("color-scout-g", 0.25f);
			Open();
			Assert.Equal(0.25f, Get<CarInfo>("Heli1").MainTexture.color.g);
			Garage.txtColorPick.SetPixel(140, 140, new Color(1f, 0f, 0f));
			// Pressing on the wheel enlarges it from 128 to 320 pixels wide. Releasing shrinks it
			// again. The hold point lands on the pixel painted red, which is picked into the
			// model.
			Run("mouse down 1190 630", "frames 1");
			Assert.Equal(320f, Garage.guiColorPick.pixelInset.width);
			Run("mouse hold 1094 534", "frames 1", "mouse up 1094 534", "frames 1");
			Assert.Equal(128f, Garage.guiColorPick.pixelInset.width);
			Assert.Equal(new Color(1f, 0f, 0f), Get<CarInfo>("Heli1").MainTexture.color);
			// The pick is saved both under the model's own key and under the shared "color-r" key.
			Assert.Equal(0f, PlayerPrefs.GetFloat("color-scout-g", 1f));
			Assert.Equal(1f, PlayerPrefs.GetFloat("color-r"));

			// With "iap-color" at 0, pressing the wheel on the next model shows the colour lock
			// instead of enlarging it.
			PlayerPrefs.SetInt("iap-color", 0);
			Run("call Garage CamGarage.NextCar", "frames 20", "mouse down 1190 630", "frames 1");
			Assert.True(Active("Garage/gameobjectLockColor") && Active("Garage/guiColorPickLock"));
			Assert.Equal(128f, Garage.guiColorPick.pixelInset.width);
		}

		[Fact]
		public void LeavingKeepsTheMusicPositionAndSendsTheExitEventOncePerSession()
		{
			Config.AudioTime = 2f;
			Open();
			// Fifty frames move the music position from 2 to about 3. Leaving stores that position
			// in `Config.AudioTime`, and the menu's `AudioSource` resumes from it.
			Run("frames 50");
			string back = Run("call Garage CamGarage.clickBack");
			Assert.Contains("Analytics event garage_exit", back);
			Assert.Contains("Scene loaded: Menu", back);
			Assert.InRange(Config.AudioTime, 2.9f, 3.1f);
			Assert.Equal(Config.AudioTime, Get<AudioSource>("Menu").time);
			// `startSession` is cleared after the first exit. A later exit, here with Escape,
			// still returns to the menu but sends no second "garage_exit".
			Assert.False(GarageAnalytics.startSession);
			Run("load Garage", "frames 1");
			Assert.DoesNotContain("garage_exit", Run("key Escape", "frames 1"));
			Assert.Equal("Menu", Engine.ActiveScene);
			Run("load Garage", "frames 1");
			Assert.Contains("SceneManager.LoadScene FreeFlight", Run("call Garage CamGarage.clickPlay"));
			Assert.Equal("FreeFlight", Engine.ActiveScene);
		}
	}
}
