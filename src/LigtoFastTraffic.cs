/*
 * Spawns traffic cars around the player camera. Update runs three steps in order each frame.
 * moveChecker, every RepiatTime seconds, calls DeleteOldPoints on each checker box, moves
 * posChecker under the camera with only its yaw, and arms canSpawn. spawnAi waits waitAfterMove
 * seconds after that move, then adds one random car for each checker with a spawn point, once per
 * move. TestSpawn places a single car on demand. The static desibleSpawn halts all of it, and
 * countCars stops spawning at maxCount.
 */
using System;
using UnityEngine;

public class LigtoFastTraffic : MonoBehaviour
{
	public void spawnAi()
	{
		if (!LigtoFastTraffic.desibleSpawn && this.canSpawn)
		{
			if (this.waitAfterMoveNow > 0f)
			{
				this.waitAfterMoveNow -= Time.deltaTime;
			}
			else
			{
				if (this.useChangeBySpeed)
				{
					this.changeBySpeed.checkPosio();
				}
				for (int i = 0; i < this.posCheckers.Length; i++)
				{
					int idCar = UnityEngine.Random.Range(0, this.aiCarInst.Length);
					if (this.posCheckers[i].SpawnPoint != null)
					{
						// The checkers' nholder and nWay are 1-based, hence minus one before
						// indexing wayholders and their waypoints.
						this.InstantiateAiCar(idCar, this.posCheckers[i].nholder - 1, this.posCheckers[i].nWay - 1);
					}
				}
				// This is cleared even when no car was made, so nothing more spawns until the next
				// move.
				this.canSpawn = false;
			}
		}
	}

	public void moveChecker()
	{
		if (!LigtoFastTraffic.desibleSpawn)
		{
			if (this.repiatNow <= 0f)
			{
				this.repiatNow = this.RepiatTime;
				for (int i = 0; i < this.posCheckers.Length; i++)
				{
					this.posCheckers[i].DeleteOldPoints();
				}
				this.posChecker.gameObject.SetActive(false);
				this.posChecker.position = new Vector3(this.PlayerCamera.position.x, 0f, this.PlayerCamera.position.z);
				this.posChecker.eulerAngles = new Vector3(0f, this.PlayerCamera.eulerAngles.y, 0f);
				this.posChecker.gameObject.SetActive(true);
				this.waitAfterMoveNow = this.waitAfterMove;
				this.canSpawn = true;
			}
			else
			{
				this.repiatNow -= Time.deltaTime;
			}
		}
		else if (this.posChecker.position.y != -5555f)
		{
			// While spawning is disabled, the checker is parked at -5555 on every axis. The y test
			// makes this a single assignment.
			this.posChecker.position = new Vector3(-5555f, -5555f, -5555f);
		}
	}

	public void TestSpawn()
	{
		if (this.testSpawn)
		{
			if (this.randomSpawn)
			{
				this.wayHN = UnityEngine.Random.Range(1, this.wayholders.Length + 1);
				this.wayN = UnityEngine.Random.Range(1, this.wayholders[this.wayHN - 1].waypoints.Length + 1);
			}
			// wayHN and wayN are 1-based, as the checkers' indices are, so the random pick is too.
			this.InstantiateAiCar(0, this.wayHN - 1, this.wayN - 1);
			this.testSpawn = false;
		}
	}

	private void Awake()
	{
		// Both statics are reset here because static fields keep their values across scene loads.
		LigtoFastTraffic.desibleSpawn = false;
		LigtoFastTraffic.inMission = false;
		Transform transform = base.transform.Find("Ways");
		// Each child of the Ways child fills one slot in child order. A child without
		// Waypoints_Holder leaves its slot null.
		this.wayholders = new Waypoints_Holder[transform.childCount];
		for (int i = 0; i < transform.childCount; i++)
		{
			this.wayholders[i] = transform.GetChild(i).GetComponent<Waypoints_Holder>();
		}
	}

	public void InstantiateAiCar(int idCar, int wayHoldID, int IDWay)
	{
		// This class only ever increments countCars. Once it reaches maxCount, every call here
		// does nothing.
		if (this.countCars < this.maxCount)
		{
			Waypoints_Holder wayholder = this.wayholders[wayHoldID];
			Waypoint p = wayholder.waypoints[IDWay];
			// The prefab needs TrafficCar and InstDestroyTraffic. The car starts at waypoint IDWay
			// of this holder, and SP gets that waypoint's transform.
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.aiCarInst[idCar]);
			gameObject.GetComponent<TrafficCar>().wayHolder = wayholder;
			gameObject.GetComponent<TrafficCar>().CurrentWayPoint = IDWay;
			gameObject.GetComponent<InstDestroyTraffic>().trafficManager = this;
			gameObject.GetComponent<InstDestroyTraffic>().playerCamera = this.PlayerCamera;
			gameObject.GetComponent<InstDestroyTraffic>().setByTrafficManager = true;
			gameObject.GetComponent<InstDestroyTraffic>().hideDistance = this.hideDistance;
			gameObject.GetComponent<InstDestroyTraffic>().SP = p.transform;
			this.countCars++;
		}
	}

	private void Update()
	{
		this.spawnAi();
		this.moveChecker();
		this.TestSpawn();
	}

	public static bool desibleSpawn;

	public static bool inMission;

	public Transform PlayerCamera;

	public float hideDistance;

	public Waypoints_Holder[] wayholders;

	public GameObject[] aiCarInst;

	public int countCars;

	public int maxCount;

	public bool testSpawn;

	public bool randomSpawn;

	public int wayHN;

	public int wayN;

	public Transform posChecker;

	public float RepiatTime;

	public float repiatNow;

	public checkerBox[] posCheckers;

	public bool[] cSpawned;

	public bool canSpawn;

	public float waitAfterMove;

	public float waitAfterMoveNow;

	public bool useChangeBySpeed;

	public changeBySpeed changeBySpeed;
}
