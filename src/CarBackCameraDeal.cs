using UnityEngine;

/// <summary>
/// Tilts the rear views ("CarBack...") 45 degrees down while useAngel is on. It must run after
/// the SmoothFollow on the same camera.
/// </summary>
public class CarBackCameraDeal : MonoBehaviour
{
    public bool useAngel;

    void LateUpdate()
    {
        SmoothFollow follow = GetComponent<SmoothFollow>();
        if (useAngel && follow.nowFollowData.name.StartsWith("CarBack"))
        {
            Vector3 angles = transform.eulerAngles;
            transform.eulerAngles = new Vector3(45, angles.y, angles.z);
        }
    }
}
