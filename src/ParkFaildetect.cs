/*
 * Fails an in-game mission once the number of failed parking attempts reaches maxTime, then
 * deactivates itself. Start opens the mission's star.
 */
using UnityEngine;

public class ParkFaildetect : EasyPrefabExData {
	public ParkFaildetect()
	{
		
	}
	public int maxTime=1;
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
		RegisterValue (maxTime, "maxTime");
	}

	void Update() {
		// With maxTime 1, the first failed attempt fails the mission.
		if(CarParkGameRule.single.ingameMission.parkFailTimes>=maxTime)
		{
			CarParkGameRule.single.FailInGameMission(missionId);
			gameObject.SetActive (false);
		}
	}
}
