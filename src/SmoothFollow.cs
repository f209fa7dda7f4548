/*
 * Each LateUpdate puts the camera at the target's position plus positionOffset plus a point
 * distance × distanceScale behind the target. That point is turned by the target's rotation and
 * then by angleOffset. The camera then looks at the target.
 */
using UnityEngine;

/// <summary>
/// The follow camera: each LateUpdate it moves behind its target by the current named preset.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public SmoothFollowData[] followDatas;
    public SmoothFollowData nowFollowData = new SmoothFollowData();

    private bool snap;

    public void ChangeCameraByName(string cameraName, bool immediately)
    {
        for (int i = 0; i < followDatas.Length; i++)
        {
            if (followDatas[i].name == cameraName)
            {
                nowFollowData = followDatas[i];
                // snap stays set until the next LateUpdate, so a non-immediate call later in the
                // same frame cannot cancel a pending jump. An unknown name changes nothing.
                snap = snap || immediately;
                return;
            }
        }
    }

    public void OverrideCamera(SmoothFollowData data)
    {
        for (int i = 0; i < followDatas.Length; i++)
        {
            if (followDatas[i].name == data.name)
            {
                // nowFollowData holds the preset object, not an index, so replacing the active
                // preset must also swap it here.
                if (nowFollowData == followDatas[i])
                {
                    nowFollowData = data;
                }
                followDatas[i] = data;
            }
        }
    }

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        SmoothFollowData data = nowFollowData;
        Vector3 wanted = target.position + target.rotation * Quaternion.Euler(data.angleOffset)
            * new Vector3(0, 0, -data.distance * data.distanceScale) + data.positionOffset;
        // The step is eased: with distanceDamping 5 at 60 fps, t is about 0.083, so the camera
        // closes roughly 8% of the remaining gap each frame.
        transform.position = snap ? wanted : Vector3.Lerp(transform.position, wanted, data.distanceDamping * Time.deltaTime);
        snap = false;
        transform.LookAt(target);
    }
}
