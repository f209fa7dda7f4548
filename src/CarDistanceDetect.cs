/*
 * Each frame, checks the mission's total run distance against distance; once it is exceeded,
 * completes missionId and deactivates this object, so the completion is reported once.
 */
using UnityEngine;

public class CarDistanceDetect : EasyPrefabExData {
	public CarDistanceDetect()
	{
		
	}
	public float distance=100;
	public int missionId = 2;

	void Start()
	{
	}

	public override void GetExData ()
	{
		base.GetExData ();
		RegisterValue (distance, "distance");
		RegisterValue (missionId, "missionId");

	}

	void Update() {
		if (CarParkGameRule.single.ingameMission.totalRunDistance > distance) {
			CarParkGameRule.single.CompleteInGameMission(missionId);
			gameObject.SetActive (false);
		}
	}
}
