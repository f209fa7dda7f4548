using UnityEngine;
using DG.Tweening;
public class TipNode : MissionNode {
    public bool readOver = false;
	public TipNode()
	{
		
	}
	public GameObject tip;
	public float delayTime=1f;
	public bool used = false;


	public void Awake()
	{
		tip.SetActive (false);
	}

	public override void MissionInit () {
		base.MissionInit ();
	}

	public override void GetExData ()
	{
		base.GetExData ();
		RegisterValue (delayTime, "delayTime");
	}

	/// <summary>
	/// The tip appears delayTime seconds after start, through Invoke, so a zero delay still waits
	/// for the next frame. A node already started ignores a second start.
	/// </summary>
	public override void MissionStart () {
		if (isActive) return;
		base.MissionStart ();
		Invoke ("ShowTip", delayTime);
	}

	void ShowTip()
	{
		// Reparented out of this node's hierarchy while shown; MissionComplete puts it back under
		// this node.
		tip.transform.parent = transform.root.parent;
		tip.SetActive (true);
		// Gameplay freezes while the tip is up; MissionComplete restores scale to 1.
		TimeManager.scale = 0;
        // The final true makes the one second delay ignore Unity's timeScale, so taps are accepted
        // one second after the tip appears.
        DOVirtual.DelayedCall(1,ReadOver,true);
    }
    void ReadOver()
    {
        readOver = true;
    }

    void Update()
    {
        // Any click or tap closes the tip, but only once ReadOver has run and the node is still
        // active.
        if (readOver && Input.GetMouseButtonDown(0) && isActive)
        {
            MissionComplete();
        }
    }

	public override void MissionComplete () {
		base.MissionComplete ();
		tip.SetActive (false);
		used = true;
		tip.transform.parent = transform;
		TimeManager.scale = 1;
	}
}
