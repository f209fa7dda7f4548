/*
 * Completes an in-game mission once an enabled control mode (gravity, wheel or arrow) has been
 * held longer than keepTime, then deactivates itself. The hold times are read from the shared
 * mission state each frame.
 */
using UnityEngine;

public class CtrlDetect : EasyPrefabExData {
	public CtrlDetect()
	{
		
	}
	public bool arrowCtrl;
	/// <summary>
	/// Wheel control is checked by default.
	/// </summary>
	public bool wheelCtrl=true;
	public bool gravityCtrl;
	public float keepTime=5;
	public int missionId = 2;

	void Start()
	{
	}

	public override void GetExData ()
	{
		base.GetExData ();
		RegisterValue (keepTime, "keepTime");
		RegisterValue (missionId, "missionId");
		RegisterValue (arrowCtrl, "arrowCtrl");
		RegisterValue (wheelCtrl, "wheelCtrl");
		RegisterValue (gravityCtrl, "gravityCtrl");
	}

	/// <summary>
	/// The three checks are independent, so the first enabled mode to pass keepTime completes the
	/// mission. SetActive(false) does not stop the rest of this Update, so two modes passing in one
	/// frame each call CompleteInGameMission.
	/// </summary>
	void Update() {
		if (gravityCtrl) {
			if (CarParkGameRule.single.ingameMission.gravityCtrlKeepTime > keepTime) {
				CarParkGameRule.single.CompleteInGameMission(missionId);
				gameObject.SetActive (false);
			}
		}
		if (wheelCtrl) {
			if (CarParkGameRule.single.ingameMission.wheelCtrlKeepTime > keepTime) {
				CarParkGameRule.single.CompleteInGameMission(missionId);
				gameObject.SetActive (false);
			}
		}
		if (arrowCtrl) {
			if (CarParkGameRule.single.ingameMission.arrowCtrlKeeptime > keepTime) {
				CarParkGameRule.single.CompleteInGameMission(missionId);
				gameObject.SetActive (false);
			}
		}
	}
}
