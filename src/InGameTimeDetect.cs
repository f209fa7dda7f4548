/*
 * Fails an in-game mission once the game rule's time falls more than maxTime below its value at
 * Start.
 */
using UnityEngine;

public class InGameTimeDetect : EasyPrefabExData {
	public InGameTimeDetect()
	{
		
	}
	public int maxTime=1;
	public int missionId = 2;
	void Start()
	{
		CarParkGameRule.single.ingameMission.OpenStar (missionId);
		CarParkGameRule.single.ingameMission.FreashStars ();
		// maxTime is turned into a threshold: with time 60 and maxTime 20, the mission fails once
		// time drops below 40.
		maxTime = (int)(CarParkGameRule.single.time - maxTime);
	}

	public override void GetExData ()
	{
		base.GetExData ();
		RegisterValue (missionId, "missionId");
		RegisterValue (maxTime, "maxTime");
	}

	void Update() {
		if(CarParkGameRule.single.time<maxTime)
		{
			CarParkGameRule.single.FailInGameMission(missionId);
			gameObject.SetActive (false);
		}
	}
}
