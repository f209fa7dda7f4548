/*
 * Stores a set of follow-camera settings on a scene object and applies them to a SmoothFollow
 * camera on request. An editor context-menu action fills the stored set from the first
 * SmoothFollow found in the scene, taking a copy of that camera's current data. SmoothFollowData
 * is the settings record that both sides exchange.
 */
using UnityEngine;
using DG.Tweening;

public class OverrideLanvozaCamera : MonoBehaviour {
    //这个数据主要是用来覆盖路径上摄像机的数据
    public string cameraName;  //要被覆盖的摄像机名称
    public SmoothFollowData cameraData; //摄像机数据

    public void OverrideTargetData(SmoothFollow nowCamera) {
        // The stored object itself is handed over, not a Copy(), so the camera receives this
        // component's own instance.
        nowCamera.OverrideCamera(cameraData);
    }

    [ContextMenu("获取当前的摄像机信息")]
    public void ReadNowCameraData() {
        // If no active SmoothFollow exists this is null and the next line throws a
        // NullReferenceException; with several, only one of them is read.
        var cameraControl = FindObjectOfType<SmoothFollow>();
        cameraName = cameraControl.nowFollowData.name;
        // Copying keeps the stored settings apart from the camera's live data, so later changes on
        // either side do not reach the other.
        cameraData = cameraControl.nowFollowData.Copy();
    }
}
#region 数据定义区
/// <summary>
/// Marked serializable so Unity saves and shows these settings inside the owning component in the
/// Inspector.
/// </summary>
[System.Serializable]
public class SmoothFollowData {
    //摄像机移动类型
    public CameraMotionType motionType;
    public string name = "Camera";
    public float distance = 10.0f;                                  //距离
    public float distanceDamping = 5.0f;                           //距离的插值
    public Vector3 rotationVec3Damping = Vector3.one;  //主旋转角阻抗
    public float singleRotationDamping = 1.0f;    //单角度旋转阻抗
    public bool usePositionDamping;             //是否使用位置阻抗值
    public Vector3 positionDamping = Vector3.zero;   //位置阻抗值(如果使用位置阻抗的话，就不能使用共同的位置插值)
    public float distanceScale = 1.0f;                   //最后的距离缩放
    public Vector3 angleOffset = Vector3.zero;       //角度的偏移
    public Vector3 positionOffset;                           //位置偏移量
    public bool isDetectWall; //是否检测墙体
    public LayerMask cullLayer;    //可以移动的墙体层级图层
    public bool useJumpRoateEffect;  //是否使用跳动旋转效果
    public float jumpRotateValue = 1f;  //跳动旋转的值
    public float jumpMaxAngle = 20f;
    public float jumpMinAngle = -20f;
    public bool useShake;  //是否使用震动
    public bool useLineRotate;   //是否使用线性旋转
    public Vector3 rotateSpeed;   //旋转速度 
    public bool useLineMove;   //是否使用线性移动 
    public Vector3 lineMoveSpeed;   //线性移动速度

    /// <summary>
    /// Every field is copied, and all are value types, enums or strings, so the new instance shares
    /// no mutable state with this one.
    /// </summary>
    public SmoothFollowData Copy() {
        var newData = new SmoothFollowData() {
            name = this.name,
            motionType = this.motionType,
            distance = this.distance,
            distanceDamping = this.distanceDamping,
            rotationVec3Damping = this.rotationVec3Damping,
            singleRotationDamping = this.singleRotationDamping,

            usePositionDamping = this.usePositionDamping,
            positionDamping = this.positionDamping,

            distanceScale = this.distanceScale,
            angleOffset = this.angleOffset,

            positionOffset = this.positionOffset,

            isDetectWall = this.isDetectWall,
            cullLayer = this.cullLayer,
            useJumpRoateEffect = this.useJumpRoateEffect,
            jumpRotateValue = this.jumpRotateValue,
            jumpMaxAngle = this.jumpMaxAngle,
            jumpMinAngle = this.jumpMinAngle,

            useShake = this.useShake,
            useLineRotate = useLineRotate,
            rotateSpeed= rotateSpeed,
            useLineMove = useLineMove,
            lineMoveSpeed = lineMoveSpeed   
        };
        return newData;
    }
}
#endregion
