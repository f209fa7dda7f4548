/*
 * Keeps the level's data, the three star flags and the driving figures the mission detectors read.
 * Each Update reads the rule's user car and adds distance, time at top speed, time per control
 * type and time with each cab switch on. Star changes set only the flags; FreashStars copies them
 * onto the three icons.
 */
using UnityEngine;

/// <summary>
/// The level's three missions: star flags, messages, and the driving figures the detectors read.
/// </summary>
public class InGameMission : MonoBehaviour
{
    public LevelData levelData;
    public bool star1;
    public bool star2;
    public bool star3;
    public GameObject[] starIcons;

    public float nowCarspeed;
    public float totalRunDistance;
    public float maxSpeedKeepTime;
    public float arrowCtrlKeeptime;
    public float wheelCtrlKeepTime;
    public float gravityCtrlKeepTime;
    public float firstCameraKeepTime;
    public float openLeftFlashTime;
    public float openRightFlashTime;
    public float doubleFlashKeepTime;
    public float swperKeepTime;
    public int totalHitTimes;
    public int npcHitTimes;
    public int parkFailTimes;

    /// <summary>
    /// The car and position from the last frame; distance is added only when the car is the same as
    /// on that frame.
    /// </summary>
    private RCCCarControllerV2 lastCar;
    private Vector3 lastPosition;

    public void InitData(LevelData data)
    {
        levelData = data;
    }

    public void OpenStar(int index)
    {
        SetStar(index, true);
    }

    public void CloseStar(int index)
    {
        SetStar(index, false);
    }

    void SetStar(int index, bool on)
    {
        // Takes indexes 1 to 3; any other index changes nothing.
        if (index == 1)
        {
            star1 = on;
        }
        else if (index == 2)
        {
            star2 = on;
        }
        else if (index == 3)
        {
            star3 = on;
        }
    }

    public void FreashStars()
    {
        // Needs at least three icons in starIcons.
        starIcons[0].SetActive(star1);
        starIcons[1].SetActive(star2);
        starIcons[2].SetActive(star3);
    }

    public string SucceedInfo(int index)
    {
        // Indexes are 1-based: index 2 reads missionText[1].
        return "Mission complete: " + levelData.missionText[index - 1];
    }

    public string FailInfo(int index)
    {
        return "Mission failed: " + levelData.missionText[index - 1];
    }

    public Transform GetNearestTarget(Transform from, bool other)
    {
        Transform nearest = null;
        float nearestDistance = Mathf.Infinity;
        // Unity returns only active tagged objects here; ties keep the first point found, and null
        // is returned when none exist.
        foreach (GameObject point in GameObject.FindGameObjectsWithTag(other ? "OtherPoint" : "MissionPoint"))
        {
            float distance = Vector3.Distance(from.position, point.transform.position);
            if (point.activeInHierarchy && distance < nearestDistance)
            {
                nearest = point.transform;
                nearestDistance = distance;
            }
        }
        return nearest;
    }

    void Update()
    {
        RCCCarControllerV2 car = CarParkGameRule.single == null ? null : CarParkGameRule.single.userCar;
        if (car == null)
        {
            return;
        }
        nowCarspeed = car.speed;
        // Counted from the second frame with this car, and not while a car reset moves it under a fade.
        if (lastCar == car && !FadeEffect.IsFading)
        {
            // Straight-line distance between frames, e.g. a 0.5-unit move adds 0.5.
            totalRunDistance += Vector3.Distance(car.transform.position, lastPosition);
        }
        lastCar = car;
        lastPosition = car.transform.position;
        // Counts every frame the speed is at or above maxspeed.
        if (car.speed >= car.maxspeed)
        {
            maxSpeedKeepTime += Time.deltaTime;
        }
        if (car.speed > 0)
        {
            // Control time is added only while moving; CtrlType 0, 1 and 2 each add to their own
            // field, and other values add nothing.
            AddCtrlTime(PlayerPrefs.GetInt("CtrlType"));
        }
        // Switch times are added every frame, whether or not the car moves.
        AddSwitchTimes(car.GetComponent<CarMachineCtrl>());
    }

    void AddCtrlTime(int ctrlType)
    {
        if (ctrlType == 0)
        {
            arrowCtrlKeeptime += Time.deltaTime;
        }
        else if (ctrlType == 1)
        {
            wheelCtrlKeepTime += Time.deltaTime;
        }
        else if (ctrlType == 2)
        {
            gravityCtrlKeepTime += Time.deltaTime;
        }
    }

    void AddSwitchTimes(CarMachineCtrl machine)
    {
        // Nothing is added for a car without a CarMachineCtrl.
        if (machine == null)
        {
            return;
        }
        if (machine.leftFlash)
        {
            openLeftFlashTime += Time.deltaTime;
        }
        if (machine.rightFlash)
        {
            openRightFlashTime += Time.deltaTime;
        }
        if (machine.doubleFlash)
        {
            doubleFlashKeepTime += Time.deltaTime;
        }
        if (machine.swper)
        {
            swperKeepTime += Time.deltaTime;
        }
    }
}
