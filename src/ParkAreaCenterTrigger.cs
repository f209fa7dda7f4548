/*
 * Records what this object overlaps among trigger colliders: the first one named targetName
 * becomes target, and a ParkTriger on any trigger whose name contains "center" becomes
 * centerTrigger. Exits clear these fields, and solid colliders are ignored. DiscControl reads
 * target to steer the cargo's yaw.
 */
using UnityEngine;

public class ParkAreaCenterTrigger : MonoBehaviour
{
    //调整区域，货物进入后获得本体位置转向
    public Transform target;
    //中心位置，中心位置区分货物较长方向
    public ParkTriger centerTrigger;
    public string targetName = "AdjustArea";

    void OnTriggerEnter(Collider other)
    {
        if(other.isTrigger)
        {
            // The first adjust area wins; a second one entered while target is held is ignored.
            if(other.name == targetName && target == null)
            {
                target = other.transform;
            }
            if(other.name.Contains("center"))
            {
                ParkTriger other_center = other.gameObject.GetComponent<ParkTriger>();
                if(other_center != null)
                {
                    centerTrigger = other_center;
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.isTrigger)
        {
            // Any exiting collider with the target name clears target, even one that is not the
            // stored transform.
            if (other.name == targetName && target != null)
            {
                target = null;
            }
            if (other.name.Contains("center"))
            {
                ParkTriger other_center = other.gameObject.GetComponent<ParkTriger>();
                if (other_center != null)
                {
                    // Cleared when any center ParkTriger exits, not only the one that is stored.
                    centerTrigger = null;
                }
            }
        }
    }

}
