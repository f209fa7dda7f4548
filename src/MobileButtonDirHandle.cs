/*
 * Turns two UI buttons into a virtual input axis. Button press and release events set held flags,
 * and Update eases nowValue each frame toward +1, -1 or 0 and writes it to an axis named axisName.
 * The axis is registered with CnInputManager while the component is enabled.
 */
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;



public class MobileButtonDirHandle : MonoBehaviour
{
    private bool isDown = false;
    public string axisName = "Horizontal";
    public float axisValue =1;
    public float responseSpeed = 3;                           // The speed at which the virtual axes respond to user input.
    public float returnToCentreSpeed = 3;                     // The speed at which the virtual axes return to default (0), when there is no user input.
    private VirtualAxis m_Axis;

    public Button addButton;
    public Button subButton;

    public float nowValue;


    private bool isAdd;
    private bool isSub;

    /// <summary>
    /// Sign of the most recently pressed button, used as the target while both buttons are held.
    /// </summary>
    private float lastDir;


    private void Awake()
    {
        // Both buttons must be assigned before Awake runs.
        EventTriggerListener.Get(addButton.gameObject).onDown += OnAddDown;
        EventTriggerListener.Get(addButton.gameObject).onUp += OnAddUp;

        EventTriggerListener.Get(subButton.gameObject).onDown += OnSubDown;
        EventTriggerListener.Get(subButton.gameObject).onUp += OnSubUp;
    }


    private void OnAddDown(GameObject go)
    {
        isAdd = true;
        lastDir = 1;

    }

    private void OnAddUp(GameObject go)
    {
        isAdd = false;
    }
    private void OnSubDown(GameObject go)
    {
        isSub = true;
        lastDir = -1;

    }

    private void OnSubUp(GameObject go)
    {
        isSub = false;
    }





    private void OnEnable()
    {
        // Keeps the axis made on first enable, so each disable and enable cycle re-registers the
        // same object.
        m_Axis = m_Axis ?? new VirtualAxis(axisName);
        CnInputManager.RegisterVirtualAxis(m_Axis);
    }


    private void OnDisable()
    {
        CnInputManager.UnregisterVirtualAxis(m_Axis);
    }


    private void Update()
    {
        if (isAdd && isSub)
        {
            // Each frame moves the value by speed times frame time. With responseSpeed 3 at 60 fps
            // that is 0.05, so going from 0 to 1 takes 20 frames.
            nowValue = Mathf.MoveTowards(nowValue, lastDir, responseSpeed * Time.deltaTime);
        }
        else if (isAdd)
        {
            nowValue = Mathf.MoveTowards(nowValue, 1, responseSpeed * Time.deltaTime);

        }
        else if (isSub)
        {
            nowValue = Mathf.MoveTowards(nowValue, -1, responseSpeed * Time.deltaTime);

        }
        else
        {
            nowValue = Mathf.MoveTowards(nowValue, 0, returnToCentreSpeed * Time.deltaTime);
        }

        m_Axis.Value = nowValue;
    }



}
