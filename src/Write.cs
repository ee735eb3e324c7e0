using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-flight text writer on the main camera: the mission banner, the objective line at the top
/// left, timed help messages, the pause label, and the target the beacon points at.
/// </summary>
public class Write : MonoBehaviour
{
	public Text textMission;
	public Text textTopLeft;
	public Text textInstruction;
	public Text textPause;
	/// <summary>0 for a completed mission, 1 for a failed one.</summary>
	public int missionType;
	/// <summary>Style of the objective line as the mission asks for it (0 normal, 2 the final step).</summary>
	public int topLeftStyle;
	public bool hasFailedExplication;
	public Transform beaconTarget;

	private string instructionNext;
	private float instructionDelay;
	private float instructionTime;

	public void ecrireMission(string msg, int type)
	{
		textMission.text = msg;
		missionType = type;
		textMission.gameObject.SetActive(true);
	}

	public void ecrireTopLeft(string msg, int style, bool show)
	{
		textTopLeft.text = msg;
		topLeftStyle = style;
		textTopLeft.gameObject.SetActive(show);
	}

	/// <summary>Shows msg after delay seconds, for time seconds; a time of 0 keeps it until InstructionEnd.</summary>
	public void InstructionMsg(string msg, float time, float delay)
	{
		instructionNext = msg;
		instructionTime = time;
		instructionDelay = delay;
		if (delay <= 0f) ShowInstruction();
	}

	public void InstructionEnd()
	{
		instructionNext = null;
		instructionTime = 0f;
		textInstruction.text = "";
		textInstruction.gameObject.SetActive(false);
	}

	private void ShowInstruction()
	{
		textInstruction.text = instructionNext;
		textInstruction.gameObject.SetActive(true);
		instructionNext = null;
	}

	public void ecrirePause()
	{
		textPause.text = "PAUSE";
		textPause.gameObject.SetActive(true);
	}

	public void clearPause()
	{
		textPause.text = "";
		textPause.gameObject.SetActive(false);
	}

	public void changeBeacon(Transform target)
	{
		beaconTarget = target;
	}

	private void Update()
	{
		if (instructionNext != null)
		{
			instructionDelay -= Time.deltaTime;
			if (instructionDelay <= 0f) ShowInstruction();
		}
		else if (instructionTime > 0f)
		{
			instructionTime -= Time.deltaTime;
			if (instructionTime <= 0f) InstructionEnd();
		}
	}
}
