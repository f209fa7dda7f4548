/*
 * Completes an in-game mission once first-camera time exceeds keepTime, then deactivates itself so
 * the completion is reported once.
 */
using UnityEngine;

public class FirstCameraDetect : EasyPrefabExData {
	public FirstCameraDetect()
	{
		
	}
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
	}

	void Update() {
		if (CarParkGameRule.single.ingameMission.firstCameraKeepTime > keepTime) {
			CarParkGameRule.single.CompleteInGameMission(missionId);
			gameObject.SetActive (false);
		}
	}
}
