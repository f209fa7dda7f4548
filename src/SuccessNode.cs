/*
 * A mission node that runs the base start and then posts a "MissionComplete" notification. Its
 * init and complete only call the base.
 */
using UnityEngine;

public class SuccessNode : MissionNode {
	public SuccessNode() {
	}

	public override void MissionInit () {
		base.MissionInit ();
	}

	public override void MissionStart () {
		base.MissionStart ();
        NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
    }

	public override void MissionComplete () {
		base.MissionComplete ();
	}


}
