/*
 * Completes an in-game mission once the car has held maximum speed longer than keepTime, then
 * deactivates itself.
 */
using UnityEngine;

public class KeepMaxSpeedDetect : EasyPrefabExData {
	public KeepMaxSpeedDetect()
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
		if (CarParkGameRule.single.ingameMission.maxSpeedKeepTime > keepTime) {
			CarParkGameRule.single.CompleteInGameMission(missionId);
			gameObject.SetActive (false);
		}
	}
}
