/*
 * Completes an in-game mission once the double flash has stayed on longer than keepTime, then
 * deactivates itself.
 */
using UnityEngine;

public class DoubleFlashDetect : EasyPrefabExData {
	public DoubleFlashDetect()
	{
		
	}

	public float keepTime=1;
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
		if (CarParkGameRule.single.ingameMission.doubleFlashKeepTime > keepTime) {
			CarParkGameRule.single.CompleteInGameMission(missionId);
			gameObject.SetActive (false);
            // On level 1 it also starts the (Level1Tip3) tip node, if one is found and not yet
            // used.
            if(Main.Sington().GetUserData().nowlevel == 1)
            {
                // GameObject.Find returns null when no active object has that name, so a missing
                // tip is skipped.
                if (GameObject.Find("(Level1Tip3)")&&!GameObject.Find("(Level1Tip3)").GetComponent<TipNode>().used)
                {
                    GameObject.Find("(Level1Tip3)").GetComponent<TipNode>().MissionStart();
                }
            }
		}
	}
}
