/*
 * Checks the traffic scene: the Checker object follows the main camera, cars spawn at the
 * waypoints its child boxes enter, cars drive their lane, and far cars are removed. desibleSpawn
 * is a static, so tests that change it set it back to false.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TrafficTests : Harness
	{
		private static LigtoFastTraffic Traffic { get { return Get<LigtoFastTraffic>("Traffic"); } }

		private static GameObject[] Cars { get { return Engine.Objects.Where(o => o.name == "Car(Clone)").ToArray(); } }

		[Fact]
		public void TheCheckerFollowsTheCameraAndCarsSpawnAtItsPointsUpToTheCap()
		{
			LigtoFastTraffic.desibleSpawn = false;
			Run("load Traffic", "set \"Main Camera\" Transform.localPosition 10,50,5", "frames 1");
			// The Checker takes the camera's x and z but stays at y 0.
			Assert.Equal(new Vector3(10f, 0f, 5f), Engine.FindAny("Checker").transform.position);
			Run("enter Checker/Checker1 Traffic/Ways/Lane1/WP1_2", "enter Checker/Checker2 Traffic/Ways/Lane2/WP2_3");
			// Entering WP2_3 gives that checker box the lane number 2 and the waypoint number 3.
			Assert.Equal(2, Get<checkerBox>("Checker/Checker2").nholder);
			Assert.Equal(3, Get<checkerBox>("Checker/Checker2").nWay);
			Run("frames 20");
			// No car exists after 20 frames; both have spawned by frame 30, and countCars must
			// match the clones in the scene.
			Assert.Empty(Cars);
			Run("frames 10");
			Assert.Equal(2, Cars.Length);
			Assert.Equal(2, Traffic.countCars);
			Assert.Contains(Cars, c => c.GetComponent<InstDestroyTraffic>().SP.name == "WP2_3" && c.GetComponent<TrafficCar>().wayHolder.name == "Lane2");

			Run("frames 75");
			Assert.Null(Get<checkerBox>("Checker/Checker1").SpawnPoint);
			// Two more entries raise the count to only 3, not 4.
			Run("enter Checker/Checker1 Traffic/Ways/Lane1/WP1_1", "enter Checker/Checker2 Traffic/Ways/Lane1/WP1_4", "frames 30");
			Assert.Equal(3, Traffic.countCars);
			Assert.Equal(3, Cars.Length);

			LigtoFastTraffic.desibleSpawn = true;
			Run("frames 1");
			// With spawning disabled, the Checker moves down to y -5555.
			Assert.Equal(-5555f, Engine.FindAny("Checker").transform.position.y);
			LigtoFastTraffic.desibleSpawn = false;
		}

		[Fact]
		public void CarsDriveTheirLaneAndFarCarsGoAndMakeRoom()
		{
			Run("load Traffic", "frames 1", "enter Checker/Checker1 Traffic/Ways/Lane1/WP1_2", "frames 30");
			GameObject car = Cars.Single();
			Run("frames 100");
			// After 100 frames the car is near x 100 on its lane at z 30, heading for waypoint 2.
			Assert.InRange(car.transform.position.x, 95f, 105f);
			Assert.Equal(30f, car.transform.position.z);
			Assert.Equal(2, car.GetComponent<TrafficCar>().CurrentWayPoint);
			// Moving the camera 2000 units away removes every car and brings countCars back to 0.
			Run("set \"Main Camera\" Transform.localPosition 2000,50,0", "frames 1");
			Assert.Empty(Cars);
			Assert.Equal(0, Traffic.countCars);
		}

		[Fact]
		public void TestSpawnPutsOneCarOnTheGivenOrARandomWaypoint()
		{
			Run("load Traffic", "set Traffic LigtoFastTraffic.maxCount 100", "set Traffic LigtoFastTraffic.wayHN 2", "set Traffic LigtoFastTraffic.wayN 4",
				"set Traffic LigtoFastTraffic.testSpawn true", "frames 1");
			// wayHN 2 and wayN 4 pick Lane2's WP2_4, and testSpawn resets itself after spawning
			// one car.
			Assert.Same(Engine.FindAny("Traffic/Ways/Lane2/WP2_4").transform, Cars.Single().GetComponent<InstDestroyTraffic>().SP);
			Assert.False(Traffic.testSpawn);
			string run = "";
			// A fixed seed makes the 30 random spawns repeatable; together with the first car they
			// make 31, and at least one uses WP1_1.
			Random.seed = 5;
			for (int i = 0; i < 30; i++) run += Run("set Traffic LigtoFastTraffic.randomSpawn true", "set Traffic LigtoFastTraffic.testSpawn true", "frames 1");
			Assert.Equal(31, Traffic.countCars);
			Assert.Contains(Cars, c => c.GetComponent<InstDestroyTraffic>().SP.name == "WP1_1");
		}
	}
}
