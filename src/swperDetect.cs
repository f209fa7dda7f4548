/*
 * Completes an in-game mission once the swper has been kept on longer than keepTime, then
 * deactivates itself.
 */
using UnityEngine;

public class swperDetect : EasyPrefabExData {
	public swperDetect()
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
		if (CarParkGameRule.single.ingameMission.swperKeepTime > keepTime) {
			CarParkGameRule.single.CompleteInGameMission(missionId);
			gameObject.SetActive (false);
		}
	}
}
