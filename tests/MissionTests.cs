/*
 * Plays mission scenes through the harness with scripted trigger enters, exits and collisions. The
 * scenes are the magnet wreck and tank deliveries, wolves and sheep on checkpoints, a fire put out
 * with water, the boat's water zone and lightning in a storm. Each test sets the static `Config`
 * mission and step fields before loading. It then reads the results back from `Config`, component
 * fields and the harness log of animation, audio and scene calls.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MissionTests : Harness
	{
		[Fact]
		public void MagnetWreckMissionRunsFromIntroToLanding()
		{
			// With no current mission the scene runs the wreck variant. Its instruction text
			// appears after 30 frames, with controls and beacon hidden.
			Config.currentMISSION = null;
			Run("load Wreck", "frames 1");
			Write write = Get<Write>("Main Camera");
			Assert.Equal("Go to the wreck", write.textTopLeft.text);
			Assert.Equal("", write.textInstruction.text);
			Run("frames 30");
			Assert.Equal("Fly to the wreck and lower the magnet onto it.", write.textInstruction.text);
			Assert.True(Get<CameraMove>("Main Camera").decroche);
			Assert.False(Active("AllControls") || Active("Mission/Beacon"));
			// A tap within the first 61 frames of the intro is ignored. A tap after 81 frames ends
			// it, giving back the controls and beacon and hiding the instruction.
			Run("mouse down 10 10", "frames 1", "frames 60");
			Assert.True(Get<CameraMove>("Main Camera").decroche);
			Run("frames 20", "mouse down 10 10", "frames 1");
			Assert.False(Get<CameraMove>("Main Camera").decroche);
			Assert.True(Active("AllControls") && Active("Mission/Beacon"));
			Assert.False(Active("Main Camera/textInstruction"));

			HelicopterController heli = Get<HelicopterController>("Player");
			// Slow zones count nested entries. Two enters need two exits before the speed returns
			// from 15 to 40.
			Run("enter Mission/SlowYard Player", "enter Mission/SlowYard Player", "frames 20");
			Assert.Equal(15f, heli.FORWARD_MAXSPEED);
			Assert.Equal("Slow zone: drop it gently in the yard.", write.textInstruction.text);
			Run("exit Mission/SlowYard Player");
			Assert.Equal(15f, heli.FORWARD_MAXSPEED);
			Run("exit Mission/SlowYard Player");
			Assert.Equal(40f, heli.FORWARD_MAXSPEED);
			Run("enter Mission/SlowGrab Player", "frames 20");
			Assert.Equal(15f, heli.FORWARD_MAXSPEED);
			Assert.Equal("Slow zone: fly gently over the wreck.", write.textInstruction.text);
			// Entering the same star twice counts once, so the score is 2.
			Run("enter Mission/Star1 Player", "enter Mission/Star1 Player", "enter Mission/Star2 Player");
			Assert.Equal(2f, Config.currentScore);

			// Grabbing the wreck clears the slow zone, restores full speed and moves the beacon to
			// the yard.
			Run("enter Player/Magnet Wreck1");
			Assert.Equal(40f, heli.FORWARD_MAXSPEED);
			Assert.False(Active("Mission/SlowGrab"));
			Assert.Equal("Take it to the scrapyard", write.textTopLeft.text);
			Assert.Equal(new Vector3(200f, 0f, 0f), Engine.FindAny("Mission/Beacon").transform.position);
			Assert.Same(Engine.FindAny("Mission/Beacon").transform, write.beaconTarget);

			// A second yard enter is ignored: the magnet is empty and the delivery counts once.
			Run("enter Mission/Yard Wreck1", "enter Mission/Yard Wreck1");
			Assert.Null(Get<Aimant>("Player/Magnet").held);
			Assert.Equal(1f, Config.currentScore2);
			// Delivering the second wreck points the beacon at the landing pad and starts its
			// warning light, which toggles within 26 frames.
			Run("enter Mission/SlowYard Player", "enter Player/Magnet Wreck2", "enter Mission/Yard Wreck2", "exit Mission/SlowYard Player", "enter Mission/Yard Player");
			Assert.Equal(40f, heli.FORWARD_MAXSPEED);
			Assert.Equal("Land on the pad", write.textTopLeft.text);
			Assert.Same(Engine.FindAny("EndMission").transform, write.beaconTarget);
			Assert.True(Get<Clignote>("EndMission").warning);
			bool light = Active("EndMission/warningLight");
			Run("frames 26");
			Assert.NotEqual(light, Active("EndMission/warningLight"));

			// The two stars become a two-star result and the helicopter's next spawn position.
			Run("call Mission WreckMain.MissionOK");
			Assert.Equal(2, Config.winNbStar);
			Assert.Equal("2", Config.winScore);
			Assert.Equal(new Vector3(0f, 1f, 100f), Config.ForcePositionCopter);
			// Step 5 is reset to 1 on the next frame.
			Config.Step = 5;
			Run("frames 1");
			Assert.Equal(1, Config.Step);
		}

		[Fact]
		public void TankMissionUsesItsOwnTextsAndAScoreOfOneOrThreeStars()
		{
			// `tankDeliver` is set before the first frame so the tank texts are used from the
			// start.
			Run("load Wreck", "set Mission WreckMain.tankDeliver true", "frames 1");
			Write write = Get<Write>("Main Camera");
			Assert.Equal("Go to the tank", write.textTopLeft.text);
			Run("enter Mission/SlowYard Player", "frames 20");
			Assert.Equal("Slow zone: set it down gently at the base.", write.textInstruction.text);
			Run("enter Player/Magnet Wreck1");
			Assert.Equal("Take it to the army base", write.textTopLeft.text);
			// A landing with no stars still scores one star, and three stars score three.
			Run("call Mission WreckMain.MissionOK");
			Assert.Equal(1, Config.winNbStar);
			Run("enter Mission/Star1 Player", "enter Mission/Star2 Player", "enter Mission/Star3 Player", "call Mission WreckMain.MissionOK");
			Assert.Equal(3, Config.winNbStar);
		}

		private WolfOne Wolf { get { return Get<WolfOne>("Wolf"); } }

		[Fact]
		public void WolvesWalkTheCheckpointChainAndCountOnceAtTheEnd()
		{
			// Mission 3 uses wolves with the `idleLookAround` animation.
			Config.currentMISSION = Config.AllMissions.Find(m => m.Id == 3);
			Assert.Contains("Animation.Play Wolf idleLookAround", Run("load Wolves"));
			// At step 0 `GoNextCheck` leaves the wolf in place. From step 1 it walks along z, and
			// at the end of the chain it becomes out and kinematic.
			Config.Step = 0;
			Run("call Wolf WolfOne.GoNextCheck", "frames 100");
			Assert.Equal(Vector3.zero, Wolf.transform.position);
			Config.Step = 1;
			Run("frames 400");
			Assert.InRange(Wolf.transform.position.z, 20f, 58f);
			Assert.Equal(0f, Wolf.transform.position.x, 3);
			Run("frames 600");
			Assert.True(Wolf.isOut);
			Assert.Equal(1, Get<BirdExt>("Mission").nbOut);
			Assert.True(Get<Rigidbody>("Wolf").isKinematic);
			// A collision after the wolf is out changes no count.
			Run("frames 100", "collide Wolf Player");
			Assert.Equal(1, Get<BirdExt>("Mission").nbOut);
			Assert.Equal(0, Get<BirdExt>("Mission").nbTouched);
		}

		[Fact]
		public void SheepStopAtEachCheckpointAndWalkAfterTheFirstRun()
		{
			// Mission 4 uses sheep. They run to the first checkpoint, stop near z 20 playing
			// `idle1`, and stay there.
			Config.currentMISSION = Config.AllMissions.Find(m => m.Id == 4);
			Config.Step = 1;
			Assert.Contains("Animation.Play Wolf idle1", Run("load Wolves"));
			string go = Run("call Wolf WolfOne.GoNextCheck", "frames 500");
			Assert.Contains("Animation.CrossFade Wolf run", go);
			Assert.Contains("AudioSource.Play Wolf", go);
			Assert.Equal("idle1", Get<Animation>("Wolf").playing);
			float stopped = Wolf.transform.position.z;
			Assert.InRange(stopped, 18f, 22f);
			Run("frames 50");
			Assert.Equal(stopped, Wolf.transform.position.z);
			// The next `GoNextCheck` walks instead of running and lowers `MAXSPEED` to 0.05.
			Assert.Contains("Animation.CrossFade Wolf walk", Run("call Wolf WolfOne.GoNextCheck"));
			Assert.Equal(0.05f, Wolf.MAXSPEED);
		}

		[Fact]
		public void AttackReturnsToIdleAndATouchByThePlayerKillsOnce()
		{
			Config.currentMISSION = Config.AllMissions.Find(m => m.Id == 3);
			Config.Step = 1;
			Run("load Wolves");
			// The bite lasts at least 30 frames and is back to idle within 40.
			string attack = Run("call Wolf WolfOne.Attack");
			Assert.Contains("Animation.CrossFade Wolf standBite", attack);
			Assert.Contains("AudioSource.Play Wolf", attack);
			Run("frames 30");
			Assert.Equal("standBite", Get<Animation>("Wolf").playing);
			Run("frames 10");
			Assert.Equal("idleLookAround", Get<Animation>("Wolf").playing);

			// Touching with the magnet does not count.
			Assert.DoesNotContain("Host:", Run("collide Wolf Player/Magnet"));
			Assert.Equal(0, Get<BirdExt>("Mission").nbTouched);
			// A second player collision is ignored. The first counts the wolf as touched and out,
			// plays death at double speed and freezes its X and Z rotation.
			Run("collide Wolf Player", "collide Wolf Player");
			Assert.Equal(1, Get<BirdExt>("Mission").nbTouched);
			Assert.Equal(1, Get<BirdExt>("Mission").nbOut);
			Assert.Equal(2f, Get<Animation>("Wolf")["death"].speed);
			Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ, Get<Rigidbody>("Wolf").constraints);
		}

		[Fact]
		public void AFireGoesOutAfterTwoPointSixSecondsOfWaterInsideIt()
		{
			// The fire loses life only while water is inside it and `isVidange` is true.
			// Sixty-five frames take it to half, so a total of 2.6 seconds is 130 frames.
			Run("load Canadair", "set Canadair CanadairMain.isVidange true", "enter Canadair/Fires/Fire1 Player", "frames 20");
			CanadairFire fire = Get<CanadairFire>("Canadair/Fires/Fire1");
			Assert.Equal(1f, fire.isLife);
			Run("enter Canadair/Fires/Fire1 Water", "frames 65");
			Assert.InRange(fire.isLife, 0.48f, 0.52f);
			// Leaving the water, or clearing `isVidange`, pauses the loss at half.
			Run("exit Canadair/Fires/Fire1 Water", "frames 50");
			Assert.InRange(fire.isLife, 0.48f, 0.52f);
			Run("enter Canadair/Fires/Fire1 Water", "set Canadair CanadairMain.isVidange false", "frames 50");
			Assert.InRange(fire.isLife, 0.48f, 0.52f);
			// Seventy more frames reach the 130 total. The fire stops emitting, plays its sound,
			// hides its collider and forgets the player.
			string outs = Run("set Canadair CanadairMain.isVidange true", "frames 70");
			Assert.True(fire.isLife <= 0f);
			Assert.Contains("ParticleEmitter.emit effect1 False", outs);
			Assert.Contains("AudioSource.Play Canadair", outs);
			Assert.False(Active("Canadair/Fires/Fire1/ColFire"));
			Assert.False(fire.isPlayerIn);
		}

		[Fact]
		public void TheBoatsWaterFailsTheMissionOnceAndObstaclesDoNothing()
		{
			// Entering the water at step 1 sets step 5 at once. An obstacle entering does nothing.
			Config.MissionStep = 1;
			Config.Step = 1;
			Run("load Boat", "enter WaterZone Player");
			Assert.Equal(5, Config.Step);
			Assert.DoesNotContain("Host:", Run("enter WaterZone Obstacle"));
			// Within 55 frames the lost panel shows with exactly one lost sound. After that, an
			// obstacle hitting the player produces no output.
			string lost = Run("frames 55");
			Assert.True(Active("GUI/Canvas/LostUI"));
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(lost, "AudioSource.Play Lost"));
			Assert.Equal("", Run("enter Obstacle Player", "frames 1"));
		}

		[Fact]
		public void LightningStrikesAheadOfThePlayerAndFlashesTheSky()
		{
			// A fixed seed makes the strike time and position repeat. Nothing strikes in the first
			// 96 frames, and the test then polls up to 160 frames for the strike.
			Random.seed = 3;
			Run("load Storm", "frames 1");
			Assert.DoesNotContain("Animation.Play", Run("frames 95"));
			string strike = "";
			for (int i = 0; i < 160 && !strike.Contains("lighting"); i++) strike += Run("frames 1");
			Assert.Contains("Animation.Play Sun light_intensity", strike);
			Assert.Contains("Animation.Play Lightning lighting", strike);
			Vector3 at = Engine.FindAny("Lightning").transform.position;
			// The bolt lands at height 18, 100 to 150 ahead on z and within 20 on either side on
			// x.
			Assert.Equal(18f, at.y);
			Assert.InRange(at.z, 100f, 150f);
			Assert.InRange(at.x, -20f, 20f);
			// The sky flashes white, and six frames later its red channel is back to a darker
			// fixed value.
			Assert.Equal(Color.white, RenderSettings.skybox.GetColor("_Color"));
			Run("frames 6");
			Assert.Equal(0.69803923f, RenderSettings.skybox.GetColor("_Color").r);
		}
	}
}
