using System;
using UnityEngine;

// Token: 0x02000132 RID: 306
public class LigtoFastTraffic : MonoBehaviour
{
	// Token: 0x06000AB6 RID: 2742 RVA: 0x000B88D4 File Offset: 0x000B6AD4
	public void spawnAi()
	{
		// Spawning runs once per checker move: canSpawn is set by moveChecker and cleared after
		// one pass over all checkers.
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
						// Checker indices are 1-based while the arrays are 0-based, hence the
						// minus one.
						this.InstantiateAiCar(idCar, this.posCheckers[i].nholder - 1, this.posCheckers[i].nWay - 1);
					}
				}
				// Cleared even when some cars were refused by the maxCount cap, so a refused spot
				// waits for the next checker move.
				this.canSpawn = false;
			}
		}
	}

	// Token: 0x06000AB7 RID: 2743 RVA: 0x000B899C File Offset: 0x000B6B9C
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
				// The checker is deactivated while it moves and reactivated after, so its triggers
				// are re-evaluated at the new spot instead of sweeping through the space between.
				this.posChecker.gameObject.SetActive(false);
				// Only the camera's ground position and yaw are copied, so the checker stays level
				// whatever the camera's height or pitch.
				this.posChecker.position = new Vector3(this.PlayerCamera.position.x, 0f, this.PlayerCamera.position.z);
				this.posChecker.eulerAngles = new Vector3(0f, this.PlayerCamera.eulerAngles.y, 0f);
				this.posChecker.gameObject.SetActive(true);
				// Spawning waits waitAfterMove seconds so the checkers can register spawn points
				// at the new position first.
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
			// While spawning is disabled the checker is parked far off the map, and only moved
			// once, when it is not already there.
			this.posChecker.position = new Vector3(-5555f, -5555f, -5555f);
		}
	}

	// Token: 0x06000AB8 RID: 2744 RVA: 0x000B8AD4 File Offset: 0x000B6CD4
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

	// Token: 0x06000AB9 RID: 2745 RVA: 0x000B8B5C File Offset: 0x000B6D5C
	private void Awake()
	{
		// These statics outlive scene loads, so each new instance resets them.
		LigtoFastTraffic.desibleSpawn = false;
		LigtoFastTraffic.inMission = false;
		Transform transform = base.transform.Find("Ways");
		this.wayholders = new Waypoints_Holder[transform.childCount];
		for (int i = 0; i < transform.childCount; i++)
		{
			this.wayholders[i] = transform.GetChild(i).GetComponent<Waypoints_Holder>();
		}
	}

	// Token: 0x06000ABA RID: 2746 RVA: 0x000B8BC8 File Offset: 0x000B6DC8
	public void InstantiateAiCar(int idCar, int wayHoldID, int IDWay)
	{
		// countCars only grows here; keeping it below maxCount depends on other code decrementing
		// it when a car goes.
		if (this.countCars < this.maxCount)
		{
			Waypoints_Holder wayholder = this.wayholders[wayHoldID];
			Waypoint p = wayholder.waypoints[IDWay];
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.aiCarInst[idCar]);
			gameObject.GetComponent<TrafficCar>().wayHolder = wayholder;
			gameObject.GetComponent<TrafficCar>().CurrentWayPoint = IDWay;
			gameObject.GetComponent<InstDestroyTraffic>().trafficManager = this;
			gameObject.GetComponent<InstDestroyTraffic>().playerCamera = this.PlayerCamera;
			gameObject.GetComponent<InstDestroyTraffic>().setByTrafficManager = true;
			gameObject.GetComponent<InstDestroyTraffic>().hideDistance = this.hideDistance;
			// The chosen waypoint becomes the car's spawn point, and the same index is its first
			// target.
			gameObject.GetComponent<InstDestroyTraffic>().SP = p.transform;
			this.countCars++;
		}
	}

	// Token: 0x06000ABB RID: 2747 RVA: 0x000B8C7C File Offset: 0x000B6E7C
	private void Update()
	{
		// The order matters: spawnAi consumes canSpawn before moveChecker can set it again in the
		// same frame.
		this.spawnAi();
		this.moveChecker();
		this.TestSpawn();
	}

	// Token: 0x04000F4C RID: 3916
	public static bool desibleSpawn;

	// Token: 0x04000F4D RID: 3917
	public static bool inMission;

	// Token: 0x04000F4E RID: 3918
	public Transform PlayerCamera;

	// Token: 0x04000F4F RID: 3919
	public float hideDistance;

	// Token: 0x04000F50 RID: 3920
	public Waypoints_Holder[] wayholders;

	// Token: 0x04000F51 RID: 3921
	public GameObject[] aiCarInst;

	// Token: 0x04000F52 RID: 3922
	public int countCars;

	// Token: 0x04000F53 RID: 3923
	public int maxCount;

	// Token: 0x04000F54 RID: 3924
	public bool testSpawn;

	// Token: 0x04000F55 RID: 3925
	public bool randomSpawn;

	// Token: 0x04000F56 RID: 3926
	public int wayHN;

	// Token: 0x04000F57 RID: 3927
	public int wayN;

	// Token: 0x04000F58 RID: 3928
	public Transform posChecker;

	// Token: 0x04000F59 RID: 3929
	public float RepiatTime;

	// Token: 0x04000F5A RID: 3930
	public float repiatNow;

	// Token: 0x04000F5B RID: 3931
	public checkerBox[] posCheckers;

	// Token: 0x04000F5C RID: 3932
	public bool[] cSpawned;

	// Token: 0x04000F5D RID: 3933
	public bool canSpawn;

	// Token: 0x04000F5E RID: 3934
	public float waitAfterMove;

	// Token: 0x04000F5F RID: 3935
	public float waitAfterMoveNow;

	// Token: 0x04000F60 RID: 3936
	public bool useChangeBySpeed;

	// Token: 0x04000F61 RID: 3937
	public changeBySpeed changeBySpeed;
}
