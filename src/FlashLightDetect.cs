using UnityEngine;
using GameDataEditor;

public class FlashLightDetect : EasyPrefabExData {
	public FlashLightDetect()
	{
		
	}
	public float leftKeepTime=1;
	public float rightKeepTime=1;
	public int missionId = 2;
	void Start()
	{
	}

	public override void GetExData ()
	{
		base.GetExData ();
		RegisterValue (leftKeepTime, "leftKeepTime");
		RegisterValue (rightKeepTime, "rightKeepTime");
		RegisterValue (missionId, "missionId");

	}

	void Update() {

		// Both indicators need their own time over their own threshold before the mission
		// completes.
		if (CarParkGameRule.single.ingameMission.openLeftFlashTime > leftKeepTime && CarParkGameRule.single.ingameMission.openRightFlashTime>rightKeepTime) {
			CarParkGameRule.single.CompleteInGameMission(missionId);
			gameObject.SetActive (false);
            // The same level 1 tip is started here as in DoubleFlashDetect; the used flag and the
            // tip node's active check keep it from showing twice.
            if (Main.Sington().GetUserData().nowlevel == 1)
            {
                if (GameObject.Find("(Level1Tip3)") && !GameObject.Find("(Level1Tip3)").GetComponent<TipNode>().used)
                {
                    GameObject.Find("(Level1Tip3)").GetComponent<TipNode>().MissionStart();
                }
            }
        }
	}
}
