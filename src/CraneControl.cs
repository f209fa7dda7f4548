/*
 * Drives a vehicle-mounted crane. Opening detaches the crane root from the vehicle and runs a
 * joint sequence; closing reattaches it and hands control back to the car controller once its
 * sequence ends. While the crane is open and no sequence is running, each frame reads four input
 * axes. It then scales them, applies a dead zone and a single-axis clamp, and lets the disc's and
 * the loaded cargo's trigger combos narrow them further. Finally it sets speed and direction on
 * the body, arm, stretch and cord joints, keeping the cord between limits that are recomputed
 * every frame. The disc eases toward the cord end on every frame that control is on.
 */
using System;
using UnityEngine;
using JointItems;
using CnControls;

public class CraneControl : MonoBehaviour
{
    /// <summary>
    /// Gates all of Update: set true by OpenHanders and false when a close finishes.
    /// </summary>
    public bool canControl = true;
    
    /// <summary>
    /// After scaling, each axis whose absolute value is below this is zeroed.
    /// </summary>
    public float controlInputMinOffset = 0.01f;

    /// <summary>
    /// Ratio used by ClampSingleInput; an axis is dropped when the other one exceeds it by more
    /// than this factor.
    /// </summary>
    public float controlSingleInputMultiValue = 1.5f;

    /// <summary>
    /// Raw cord and body axis values from the last UpdateControl call.
    /// </summary>
    public float craneCordVerticalNum;
    public float CraneHorizontalNum;

    /// <summary>
    /// x is the lowest and y the highest allowed cord value; CaculateCordLengthLimit recomputes
    /// both on every open frame.
    /// </summary>
    public Vector2 discCrodLimit = Vector2.zero;
    /// <summary>
    /// Clearance subtracted from the arm connect height to get the cord maximum.
    /// </summary>
    public float discMinGroudOffset = 0.01f;

    /// <summary>
    /// Cord minimum with no cargo; with cargo it is also added into the tangent-based minimum.
    /// </summary>
    public float discCrodOpenMinLength = 1.0f;

    public float discSmoothDampDuration = 0.5f;
    

    [HideInInspector]
    public Vector2 craneRotationInput = Vector2.zero;
    [HideInInspector]
    public Vector2 craneRotationInputScale = Vector2.one;
    [HideInInspector]
    public Vector2 craneRotationItemSpeed = Vector2.zero;

    public Vector2 handerStretchInput = Vector2.zero;
    public Vector2 handerStretchInputScale = Vector2.one;
    public Vector2 handerStretchItemSpeed = Vector2.zero;
    
    /// <summary>
    /// True from the end of the open sequence until CloseHanders starts, and input is only read
    /// while it is true.
    /// </summary>
    public bool inOpenState = false;

    /// <summary>
    /// While true, Update still recomputes the cord limits but skips reading input.
    /// </summary>
    public bool inSequenceAtion = false;
    


    /// <summary>
    /// Holds the result of the last IsCraneMoveing call.
    /// </summary>
    public bool inMoveingCrane = false;
    public AudioSource moveSound;

    public string bodyRotationAxisName = "CraneHorizontal";

    public string armRotationAxisName = "CraneArmVertical";
    public string armStretchAxisName = "CraneStretchVertical";
    public string craneCordAxisName = "CraneCordVertical";

    public RotateLocalItem body;
    public RotateLocalItem hander;
    public LineItem stretchHander;


    public JointItemSequenceAction openCraneSequenceAction;
    public JointItemSequenceAction closeCraneSequenceAction;

    
    public DiscControl disc;
    public Transform discArmConnectTarget;
    public Transform discArmConnectRoot;
    public MoveLocalItem discCrodItem;
    /// <summary>
    /// Velocity that SmoothDamp carries from one frame to the next; it must persist between calls
    /// for the disc's motion to stay continuous.
    /// </summary>
    public Vector3 discNowSmoothDampSpeed;

    

    public Vector3 cargoTargetRotation;
    public float cargoTargetRotationY;
   bool isRotateCargo = true;



    [HideInInspector]
    public Vector3 shadowPosition;
    //--------[Camera]
    public Transform craneCameraTarget;

    //--------------

    //-[ downCraneObject ]-//
    public Transform craneRootItem;

    [HideInInspector]
    public CarParkGameRule gamerule;

    /// <summary>
    /// Original parent and local pose of craneRootItem, stored on the first open so that a close
    /// can put the root back.
    /// </summary>
    Transform targetParent;
    Vector3 craneItemLocalPosition;
    Vector3 craneItemLocalRotaiton;

    public Rigidbody craneRigid;

    public Cargocontrol loadedCargo;

    //--------
    void Start()
    {
        // Links the disc back to this crane, clears any cargo and sets every joint to its full
        // configured speed.
        disc.FreshDiscShadow();
        disc.crane = this;
        disc.currentCargo = null;
        

        ResetJointItemActionSpeed();

        gamerule = CarParkGameRule.single;
    }

    void Update()
    {
        if (canControl)
        {
            if (inOpenState)
            {
                // The limits are recomputed before UpdateControl so its clamps use this frame's
                // arm height and cargo.
                CaculateCordLengthLimit();
                if (inSequenceAtion == false)
                {
                    UpdateControl();
                }
            }

            // The connect root follows its target, and the disc copies its rotation at once but
            // eases its position toward the cord end, with no speed cap. This makes the disc lag
            // and swing behind the cord.
            discArmConnectRoot.position = discArmConnectTarget.position;

            disc.transform.rotation = discArmConnectRoot.rotation;
            disc.transform.position = Vector3.SmoothDamp(disc.transform.position, discCrodItem.transform.position, ref discNowSmoothDampSpeed, discSmoothDampDuration, float.MaxValue);
        }

      }


    /// <summary>
    /// Checks the open and close sequences, then body, arm, stretch and cord joints in that order,
    /// stopping at the first that is in motion; the stretch and cord joints are skipped when
    /// absent.
    /// </summary>
    public bool IsCraneMoveing()
    {
        bool result = false;
        if (openCraneSequenceAction.inSequenceActionState || closeCraneSequenceAction.inSequenceActionState)
        {
            result = true;
        }

        if (result == false)
        {
            if (body.InActionState())
                result = true;
        }
        if (result == false)
        {
            if (hander.InActionState())
                result = true;
        }
        if (stretchHander != null && result==false)
        {
            if (stretchHander.InActionState())
                result = true;
        }
        if (discCrodItem != null && result == false)
        {
            if (discCrodItem.InActionState())
                result = true;
        }
        inMoveingCrane = result;
        return result;
    }

    /// <summary>
    /// Unlike IsCraneMoveing, only the open and close sequences count here.
    /// </summary>
    public bool IsCraneInProsess()
    {
        return openCraneSequenceAction.inSequenceActionState || closeCraneSequenceAction.inSequenceActionState;
    }

    /// <summary>
    /// Starts or stops the clip only when its state differs, so calling this every frame does not
    /// restart it.
    /// </summary>
    public void ToggleMoveSound(bool playFlag)
    {
        if (playFlag)
        {
            if (moveSound.isPlaying ==false)
            moveSound.Play();
        }
        else
        {
            if (moveSound.isPlaying)
                moveSound.Stop();
        }
    }



    /// <summary>
    /// The maximum (y) is the arm connect height minus the ground offset, less the cargo height
    /// when loaded. The minimum (x) is discCrodOpenMinLength, or with cargo tan(arm angle) times
    /// (half the cargo length plus that minimum). At 45 degrees, with a cargo 4 long and a minimum
    /// of 1, this gives 1 * (2 + 1) = 3.
    /// </summary>
    void CaculateCordLengthLimit()
    {
        
        discCrodLimit.y = discArmConnectTarget.position.y - discMinGroudOffset;
        if (disc.currentCargo!=null)
        {
            discCrodLimit.y -= disc.currentCargo.height;
        }
        discCrodLimit.x = discCrodOpenMinLength;

        if (disc.currentCargo!=null)
        {
            discCrodLimit.x = Mathf.Tan(hander.GetCurrentValue() * Mathf.Deg2Rad) * (disc.currentCargo.length / 2 + discCrodOpenMinLength);
        }

    }
    public System.Action changeControlFinishAction;
    /// <summary>
    /// When the requested mode differs from inOpenState, the open or close sequence runs and the
    /// callback fires when it ends. Otherwise canControl is set directly and the callback fires at
    /// once.
    /// </summary>
    public void ChangeControl(bool isCraneMode, System.Action callback)
    {
        // 无论开关爪子，载物状态都为松开
        if (disc.currentCargo!=null)
        {
            disc.ForceUnLoad();
        }

        this.changeControlFinishAction = callback;
        if (isCraneMode != inOpenState)
        {
            if (isCraneMode)
            {
                OpenHanders(ChangeControlFinish);
            }
            else
            {
                CloseHanders(ChangeControlFinish);
            }
            
        }
        else
        {
            canControl = isCraneMode;

            ChangeControlFinish();
        }
        
    }

    /// <summary>
    /// The stored callback is not cleared here, so a later call runs it again until ChangeControl
    /// replaces it.
    /// </summary>
    public void ChangeControlFinish()
    {
        if (changeControlFinishAction!=null)
        {
            changeControlFinishAction();
            
        }
    }

    public System.Action openHandersFinishAction;
    public void OpenHanders()
    {
        OpenHanders(null);
    }

    /// <summary>
    /// The crane is detached before the sequence starts, and the callback is held until
    /// OpenHandersFinish takes it.
    /// </summary>
    public void OpenHanders(System.Action callback)
    {
        DealCraneParent(true);
        canControl = true;
        openHandersFinishAction = callback;
        ResetJointItemActionSpeed();
        openCraneSequenceAction.BeginSequenceAction(OpenHandersFinish);
        disc.ClearAllTriggerCombos();


    }


    public float cargoHeight = 1.5f;

    /// <summary>
    /// Opening stops the vehicle and unparents the crane root, which keeps its world pose. To stop
    /// the vehicle it turns the car controller off and zeroes its speed and velocity. Closing
    /// destroys the added Rigidbody and restores the stored parent and local pose.
    /// </summary>
    public void DealCraneParent(bool openFlag)
    {
        if (openFlag)
        {
           
            GetComponent<RCCCarControllerV2>().canControl = false;
            GetComponent<RCCCarControllerV2>().speed = 0;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            
            // Only the first open records the pose; a repeat open, with the root already
            // unparented, would otherwise record a null parent.
            if (targetParent ==null)
                {
                targetParent = craneRootItem.parent;
                    craneItemLocalPosition = craneRootItem.localPosition;
                    craneItemLocalRotaiton=craneRootItem.localRotation.eulerAngles;
                }
            // A fully frozen Rigidbody is added while the crane is unparented and removed again on
            // close; an open while already open keeps the one it has.
            if (craneRigid == null)
                craneRigid= craneRootItem.gameObject.AddComponent<Rigidbody>();
            craneRigid.constraints = RigidbodyConstraints.FreezeAll;
            
            craneRootItem.SetParent(null);
            craneRootItem.tag= "craneRootItem";
        }
        else
        {
            if (craneRigid!=null)
            {
                Destroy(craneRigid);
            }
            craneRootItem.SetParent(targetParent);
            craneRootItem.localPosition = craneItemLocalPosition;
            craneRootItem.localRotation= Quaternion.Euler(craneItemLocalRotaiton);
        }
    }

    /// <summary>
    /// The callback is taken and cleared before it is invoked, so a callback that starts another
    /// open keeps its own new callback.
    /// </summary>
    public void OpenHandersFinish()
    {
        inOpenState = true;
        disc.FreshDiscShadow();
        System.Action callback = this.openHandersFinishAction;
        this.openHandersFinishAction = null;
        if (callback!=null)
        {
            callback();
        }
        
    }

    public System.Action closeHandersFinishAction;
    public void CloseHanders()
    {
        CloseHanders(null);
    }

    /// <summary>
    /// The crane is reattached and inOpenState dropped at once, so input stops before the close
    /// sequence plays. Control and the car controller are handed back only in CloseHandersFinish.
    /// </summary>
    public void CloseHanders(System.Action callback)
    {
        DealCraneParent(false);
        closeHandersFinishAction = callback;
        inOpenState = false;
        disc.FreshDiscShadow();
        ResetJointItemActionSpeed();
        closeCraneSequenceAction.BeginSequenceAction(CloseHandersFinish);
        
    }
    public void CloseHandersFinish()
    {
        canControl = false;
        GetComponent<RCCCarControllerV2>().canControl = true;
        if (closeHandersFinishAction!=null)
        {
            closeHandersFinishAction();
        }
    }
    /// <summary>
    /// The axes are read on every call, even when the guard below fails. Inside the guard, each
    /// pair is scaled, dead-zoned and single-axis clamped, then clamped by each disc trigger combo
    /// and by the cargo's combos. The sign then sets each joint's direction, and the magnitude
    /// times the item speed sets its speed.
    /// </summary>
    public void UpdateControl()
    {
            CraneHorizontalNum = CnInputManager.GetAxis(bodyRotationAxisName);
            craneRotationInput.y = CnInputManager.GetAxis(armRotationAxisName);
            handerStretchInput.x = CnInputManager.GetAxis(armStretchAxisName);
            craneCordVerticalNum = CnInputManager.GetAxis(craneCordAxisName);
            if (canControl && inOpenState && inSequenceAtion == false)
            {
                // The body axis reaches craneRotationInput.x through CraneHorizontalNum, while the
                // arm axis was read straight into y above.
                craneRotationInput.x = CraneHorizontalNum;
                craneRotationInput.x *= craneRotationInputScale.x;
                craneRotationInput.y *= craneRotationInputScale.y;

                
                handerStretchInput.x *= handerStretchInputScale.x;
                // Cord input is inverted, so a positive axis shortens the cord.
                handerStretchInput.y = -craneCordVerticalNum;
                handerStretchInput.y *= handerStretchInputScale.y;

                if (Mathf.Abs(craneRotationInput.x) < controlInputMinOffset)
                {
                    craneRotationInput.x = 0.0f;
                }
                if (Mathf.Abs(craneRotationInput.y) < controlInputMinOffset)
                {
                    craneRotationInput.y = 0.0f;
                }
                ClampSingleInput(ref craneRotationInput);

                if (Mathf.Abs(handerStretchInput.x) < controlInputMinOffset)
                {
                    handerStretchInput.x = 0.0f;
                }
                if (Mathf.Abs(handerStretchInput.y) < controlInputMinOffset)
                {
                    handerStretchInput.y = 0.0f;
                }
                ClampSingleInput(ref handerStretchInput);


                // 触发器限制
                for (int i = 0; i < disc.triggerCombos.Length; i++)
                {
                    disc.triggerCombos[i].ClampBodyRotationInput(ref craneRotationInput);
                    disc.triggerCombos[i].ClampStretchInput(ref handerStretchInput);
                }


                if (disc.currentCargo!=null)
                {
                    disc.currentCargo.triggerCombos.ClampBodyRotationInput(ref craneRotationInput);
                    disc.currentCargo.triggerCombos.ClampStretchInput(ref handerStretchInput);
                }

                // The target is sign times float.MaxValue, so the joint has no target of its own
                // to stop at while input is held.
                int direction = Math.Sign(craneRotationInput.x);

                body.actionSpeed = Mathf.Abs(craneRotationInput.x * craneRotationItemSpeed.x);
                body.SetActionDirection(direction, direction * float.MaxValue);

                direction = Math.Sign(craneRotationInput.y);
                hander.actionSpeed = Mathf.Abs(craneRotationInput.y * craneRotationItemSpeed.y);

                // Lowering the arm is refused while the cord is above its maximum, and raising it
                // while the cord is below its minimum. In either case the cord is sent to that
                // limit and the arm's direction is zeroed for this frame.
                if (direction < 0)
                { //机械臂朝地，爪子张开
                    if (discCrodLimit.y < discCrodItem.GetCurrentValue())
                    {
                        discCrodItem.SetTargetValue(discCrodLimit.y,true);
                        direction = 0;
                    }
                }
                else if (direction > 0)
                { //机械臂朝天，爪子张开
                    if (discCrodLimit.x > discCrodItem.GetCurrentValue())
                    {
                        discCrodItem.SetTargetValue(discCrodLimit.x);
                        direction = 0;
                    }
                }
                hander.SetActionDirection(direction, direction * float.MaxValue);

                if (stretchHander!=null)
                {
                    direction = Math.Sign(handerStretchInput.x);
                    stretchHander.actionSpeed = Mathf.Abs(handerStretchInput.x * handerStretchItemSpeed.x);
                    stretchHander.SetActionDirection(direction, direction * float.MaxValue);
                }

                // Positive cord input, which comes from a negative raw axis, is checked against
                // the maximum, and negative input against the minimum. Each uses the same
                // snap-to-limit-and-stop rule as the arm.
                direction = Math.Sign(handerStretchInput.y);
                discCrodItem.actionSpeed = Mathf.Abs(handerStretchInput.y * handerStretchItemSpeed.y);

                if (direction > 0)
                { //机械臂朝地，叉车侧向爪子张开
                    if (discCrodLimit.y < discCrodItem.GetCurrentValue())
                    {
                        discCrodItem.SetTargetValue(discCrodLimit.y,true);
                        direction = 0;
                    }
                }
                else if (direction < 0)
                { //机械臂朝天，叉车侧向爪子张开
                    if (discCrodLimit.x > discCrodItem.GetCurrentValue())
                    {
                        discCrodItem.SetTargetValue(discCrodLimit.x);
                        direction = 0;
                    }
                }
                discCrodItem.SetActionDirection(direction, direction * float.MaxValue);

            }
        

    }

    /// <summary>
    /// Restores each joint to its full configured speed, so that the open and close sequences do
    /// not inherit the last input-scaled speed.
    /// </summary>
    public void ResetJointItemActionSpeed()
    {
        body.actionSpeed = craneRotationItemSpeed.x;
        hander.actionSpeed = craneRotationItemSpeed.y;
        if (stretchHander!=null)
        {
            stretchHander.actionSpeed = handerStretchItemSpeed.x;
        }

        discCrodItem.actionSpeed = handerStretchItemSpeed.y;
    }

    /// <summary>
    /// Zeros the weaker axis when the stronger one exceeds it by more than
    /// controlSingleInputMultiValue. With 1.5, (0.9, 0.5) gives 0.9 &gt; 0.75, so y becomes 0.
    /// (0.6, 0.5) keeps both, since 0.6 is not above 0.75 and 0.5 is not above 0.9.
    /// </summary>
    public void ClampSingleInput(ref Vector2 sourceInput)
    {
        if (Mathf.Abs(sourceInput.x) >Mathf.Abs(sourceInput.y) * this.controlSingleInputMultiValue)
        {
            sourceInput.y = 0;
        }

        if (Mathf.Abs(sourceInput.y) >Mathf.Abs(sourceInput.x) * this.controlSingleInputMultiValue)
        {
            sourceInput.x = 0;
        }
    }
}
