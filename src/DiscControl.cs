/*
 * Drives the crane's pickup disc. ParkOK_Load attaches a CargoBox and ParkOK_UnLoad hands it to a
 * ContainerArea; after either one, the disc shadow and the sensors are refreshed. SetSensor
 * enables the load or the unload park area depending on whether cargo is held. SetSensorState
 * switches the GameObjects of both areas on only while the crane is controllable, open and not in
 * a sequence. While carrying cargo inside an adjust area, Update eases the yaw of
 * cargoRotationAdjustRoot toward that area's yaw.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class DiscControl : MonoBehaviour
{
    public CraneControl crane;
    public float moveMaxSpeed = 1;
    private float minDistance = 0.2f;
    public Transform cargoRotationAdjustRoot;
    public Transform cargoConnectRoot;
    //货物调整目标框
    public Transform cargoAreaTrigger;
    //用于判定停止调整
    public bool stopRotation = true;
    //是否正在拿货物
    public bool getCargo = false;
    //吸盘Gameobject
    public GameObject discGameobject;
    //货物限定碰撞盒子
    public CraneLimitTriggerCombos[] triggerCombos;
    public ParkAreaCenterTrigger parkCenterTrigger;
    public float adjustRotationDuration = 1f;
    public Vector3 nowEuler;
    public float targetEuler;
    /// <summary>
    /// The damping velocity that SmoothDamp carries from frame to frame; it persists between
    /// frames.
    /// </summary>
    public float adjustRotaitonVelocity;
    public float adjustRotaitonMaxSpeed = 30f;
    public Transform discShadowRoot;
    public Projector discShadow;
    public Projector discShadowCargo;
    public Projector BoxShadow;
    /// <summary>
    /// The cargo shadow size is the cargo length times this rate; a cargo 6 long gives an
    /// orthographic size of 3.
    /// </summary>
    public float discShadowCargolengthRate = 0.5f;
    public CargoBox currentCargo;
    public ParkArea parkArea_Load;
    public ParkArea parkArea_UnLoad;
    public void Start()
    {
        SetSensor();
    }

    public void SetSensor()
    {
        // This switches the components' enabled flags by cargo state, while SetSensorState
        // switches their GameObjects by crane state; the two settings are independent.
        if(currentCargo == null)
        {
            parkArea_UnLoad.enabled = false;
            parkArea_Load.enabled = true;
        }
        else
        {
            parkArea_UnLoad.enabled = true;
            parkArea_Load.enabled = false;
        }
        
    }

    void ParkOK_Load(GameObject target)
    {
        // The target must carry a CargoBox, because DoAttact uses currentCargo right away.
        currentCargo = target.GetComponent<CargoBox>();
        DoAttact();
        FreshDiscShadow();
        SetSensor();
    }

    void ParkOK_UnLoad(GameObject target)
    {
        // The container is found on the target or on its parents. The cargo is detached before it
        // is passed to SetFull, and the reference is cleared only after that.
        ContainerArea area = target.GetComponentInParent<ContainerArea>();
        DoUnAttact();
        area.SetFull(currentCargo);
        currentCargo = null;
        FreshDiscShadow();
        SetSensor();
    }

    public void ForceUnLoad()
    {
        MasterAudio.PlaySound("BodyConnect", 1, null, 0f, null, false, false);
        DoUnAttact();
        // The added non-kinematic Rigidbody hands the released cargo to physics; currentCargo must
        // be set when this is called.
        Rigidbody tempRigidbody = currentCargo.gameObject.AddComponent<Rigidbody>();
        tempRigidbody.isKinematic = false;
        currentCargo = null;
        FreshDiscShadow();
        SetSensor();
    }

    public void DoAttact()
    {
        currentCargo.SetNotAlone();
        // Aligns the adjust root to the cargo's rotation before parenting, so the yaw easing in
        // Update starts from the cargo's own heading.
        cargoRotationAdjustRoot.eulerAngles = currentCargo.transform.eulerAngles;
        currentCargo.transform.SetParent(cargoConnectRoot, true);
        // Reparenting keeps the world rotation, but the position is replaced by the cargo's own
        // offset.
        currentCargo.transform.localPosition = currentCargo.positionOffset;
    }

    public void DoUnAttact()
    {
        if(currentCargo!= null)
        {
            currentCargo.Reset();
            // Moves the cargo out of the crane's hierarchy, keeping its world pose; if the root
            // has no parent, the cargo goes to the scene root.
            currentCargo.transform.SetParent(transform.root.parent, true);
        }
    }

    public void FreshDiscShadow()
    {
        if(crane.inOpenState)
        {
            SetShadowObjectActive(discShadowRoot, true);
            if (currentCargo != null)
            {
                // The name must be exactly "Box" to use the box shadow; any other cargo gets the
                // length-scaled projector.
                if (currentCargo.name == "Box")
                {
                    SetShadowObjectActive(discShadow, false);
                    SetShadowObjectActive(discShadowCargo, false);
                    SetShadowObjectActive(BoxShadow, true);
                }
                else
                {
                    SetShadowObjectActive(discShadow, false);
                    SetShadowObjectActive(discShadowCargo, true);
                    SetShadowObjectActive(BoxShadow, false);
                    discShadowCargo.orthographicSize = currentCargo.length * discShadowCargolengthRate;
                }
            }
            else
            {
                SetShadowObjectActive(discShadow, true);
                SetShadowObjectActive(BoxShadow, false);
                SetShadowObjectActive(discShadowCargo, false);
            }
        }
        else
        {
            SetShadowObjectActive(discShadowRoot, false);
        }
    }

    /// <summary>
    /// Forwards to the GameObject overload, which calls SetActive only when the state actually
    /// changes.
    /// </summary>
    void SetShadowObjectActive<T>(T targetComponent, bool activeFlag) where T : UnityEngine.Component
    {
        if(targetComponent != null)
        {
            SetShadowObjectActive(targetComponent.gameObject, activeFlag);
        }
    }

    void SetShadowObjectActive(GameObject targetObject, bool activeFlag)
    {
        if(targetObject !=null && targetObject.activeSelf != activeFlag)
        {
            targetObject.SetActive(activeFlag);
        }
    }

    void Update()
    {
        nowEuler = cargoRotationAdjustRoot.eulerAngles;
        if (currentCargo != null && parkCenterTrigger.target != null && cargoRotationAdjustRoot != null)
        {
            targetEuler = parkCenterTrigger.target.transform.eulerAngles.y;
            // Picks the short way around. With target 350 and current 10, the difference of 340
            // exceeds 180, so the target becomes -10 and the root turns -20 degrees instead of
            // +340.
            if(Mathf.Abs(targetEuler - nowEuler.y) > 180)
            {
                if(targetEuler - nowEuler.y > 180)
                {
                    targetEuler -= 360;
                }
                else if(targetEuler - nowEuler.y < -180)
                {
                    targetEuler += 360;
                }
            }

            cargoRotationAdjustRoot.rotation = Quaternion.Euler
                (
                nowEuler.x,
                Mathf.SmoothDamp(nowEuler.y, targetEuler, ref adjustRotaitonVelocity, adjustRotationDuration, adjustRotaitonMaxSpeed),
                nowEuler.z
                );
            // stopRotation stays false on every frame that the easing runs.
            stopRotation = false;
        }
        else
        {
            stopRotation = true;
        }

        SetSensorState();
    }

    public void SetSensorState()
    {
        if (crane.canControl &&
            crane.inOpenState &&
            !crane.inSequenceAtion)
        {
            if (!parkArea_Load.gameObject.activeSelf)
            {
                parkArea_Load.gameObject.SetActive(true);
            }
            if (!parkArea_UnLoad.gameObject.activeSelf)
            {
                parkArea_UnLoad.gameObject.SetActive(true);
            }
        }
        else
        {
            if (parkArea_Load.gameObject.activeSelf)
            {
                parkArea_Load.gameObject.SetActive(false);
            }
            if (parkArea_UnLoad.gameObject.activeSelf)
            {
                parkArea_UnLoad.gameObject.SetActive(false);
            }
        }
    }

    Vector3 GetEulerAngles()
    {
        Vector3 dir = this.transform.localRotation.eulerAngles;
        dir.x = Mathf.Repeat(dir.x + 180, 359f) - 180;
        dir.y = Mathf.Repeat(dir.y + 180, 359f) - 180;
        dir.z = Mathf.Repeat(dir.z + 180, 359f) - 180;
        return dir;
    }

    /// <summary>
    /// Every element of triggerCombos must be non-null.
    /// </summary>
    public void ClearAllTriggerCombos()
    {
        for (int i = 0; i < triggerCombos.Length; i++)
        {
            triggerCombos[i].ClearTriggerColliderList();
        }
    }
}
