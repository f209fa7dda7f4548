/*
 * Fails an in-game mission once the car has spent more than keepTime seconds below lowSpeed. Start
 * first opens the mission's star.
 */
using UnityEngine;

public class LowSpeedDetect : EasyPrefabExData {
	public LowSpeedDetect()
	{
		
	}
	public float lowSpeed=5;
	public float keepTime=10;
	public int missionId = 2;
	void Start()
	{
		CarParkGameRule.single.ingameMission.OpenStar (missionId);
		CarParkGameRule.single.ingameMission.FreashStars ();
	}

	public override void GetExData ()
	{
		base.GetExData ();
		RegisterValue (missionId, "missionId");
		RegisterValue (lowSpeed, "lowSpeed");
		RegisterValue (keepTime, "keepTime");
	}

	void Update() {
		if (CarParkGameRule.single.ingameMission.nowCarspeed < lowSpeed) {
			// keepTime is used up as a budget and never restored, so slow stretches add up: two
			// 6-second stretches exhaust the default 10.
			keepTime-=Time.deltaTime;
			if(keepTime<0)
			{
				CarParkGameRule.single.FailInGameMission(missionId);
				gameObject.SetActive (false);
			}
		}
	}
}
