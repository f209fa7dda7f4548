/*
 * Fails an in-game mission once the hit count reaches maxTime, then deactivates itself. Start
 * calls OpenStar and FreashStars for missionId before any checks run.
 */
using UnityEngine;

public class CarHitDetect : EasyPrefabExData {
	public CarHitDetect()
	{
		
	}
	public bool onlyNpc=false;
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
		RegisterValue (onlyNpc, "onlyNpc");
		RegisterValue (missionId, "missionId");
		RegisterValue (maxTime, "maxTime");
	}

	void Update() {
		// With onlyNpc set, only NPC hits count. Otherwise every hit counts toward the limit.
		if (onlyNpc) {
			// Reaching the limit is enough, so with maxTime 1 the first hit fails the mission.
			if(CarParkGameRule.single.ingameMission.npcHitTimes>=maxTime)
			{
				CarParkGameRule.single.FailInGameMission(missionId);
				gameObject.SetActive (false);
			}
		} else {
			if(CarParkGameRule.single.ingameMission.totalHitTimes>=maxTime)
			{
				CarParkGameRule.single.FailInGameMission(missionId);
				gameObject.SetActive (false);
			}
		}
	}
}
