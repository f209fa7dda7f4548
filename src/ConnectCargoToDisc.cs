/*
 * When ParkOK receives the parked object, finds the DiscControl above that object and either moves
 * this transform under the disc's cargo root (load) or only resets its local pose (unload), as
 * isUnload selects.
 */
using UnityEngine;

public class ConnectCargoToDisc : MonoBehaviour
{
    private DiscControl targetDisc;

    public bool isUnload;

    public void Start()
    {

    }

    void ParkOK(GameObject target)
    {
        targetDisc = target.GetComponentInParent<DiscControl>();
        if (isUnload)
        {
            UnloadGood();
        }
        else
        {
            LoadGood();
        }
    }

    public void LoadGood()
    {
        // The world pose is kept while reparenting, then overwritten with a zero local pose, so
        // the object ends up exactly at the connect root's origin and orientation.
        transform.SetParent(targetDisc.cargoConnectRoot, true);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

    public void UnloadGood()
    {
        // Unload does not change the parent, so the zero pose is relative to whatever parent the
        // object has now.
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }
}
