/*
 * Every frame, points this transform along the horizontal line from the target to itself, so
 * direction 1 faces away from the target and -1 faces toward it. The target is the main camera
 * unless requireMainCamera is off.
 */
using UnityEngine;

public class FaceToMainCamera : MonoBehaviour
{
    //目标
    public Transform target;
    //自己的transform
    public Transform current;
    //朝向-目标-自己
    public Vector3 targetForward;
    //是否需要直接获取主摄像机
    public bool requireMainCamera = true;
    public int direction = 1;
    void Start()
    {
        if(requireMainCamera)
        {
            target = Camera.main.transform;
        }
        current = transform;
    }

    void Update()
    {
        if(target!=null)
        {
            targetForward = current.position - target.position;
            // Zeroing the height keeps the object upright, so it turns only around the vertical
            // axis.
            targetForward.y = 0;
            targetForward *= direction;
            current.forward = targetForward.normalized;
        }
    }
}
