/*
 * Runs one parking level. Awake registers the singleton and reads the free-mode flag. Start spawns
 * the level and the chosen bus from Resources, points the follow camera at the bus and subscribes
 * to the MissionComplete and OutSide notifications. Update counts the level clock down, or up in
 * free and editor levels, and opens a continue prompt when it reaches zero; its Yes and No
 * handlers either add the level's time again or go to hasFail. Time-outs, crashes and wins all end
 * in a delayed panel that sets TimeManager.scale to 0 and sets isPause, which Update then keeps
 * enforcing. ShowWinUI writes stars, bonuses and money into the level and user data held by Main,
 * and the other public methods are UI callbacks for cameras, pause, music and scene changes.
 */
using System.Collections;
using System.Collections.Generic;
using CnControls;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class CarParkGameRule : MonoBehaviour {
    #region public
    public SmoothFollow followCamera;
    public EasyTrafficSystem trafficSystem;
    public SceneChanger sceneChanger;
    public InGameMission ingameMission;
    public MissionArrow arrow;
    /// <summary>
    /// While true the arrow, drawn red, points at the nearest other target instead of the main one
    /// (green); FreashLookTarget falls back to the main target when no other target remains.
    /// </summary>
    public bool arrowLookOther;
    public GameObject player;
    public RCCCarControllerV2 userCar;
    /// <summary>
    /// Camera data name taken from the last pressed camera button and passed to followCamera; the
    /// value "FristCamera" also changes the car's control mode.
    /// </summary>
    public string nowCameraName;
    public CarParkUICtrl uiCtrl;
    public int nowCameraIndex;
    public bool loadExcelData;
    public bool isFail;
    public bool isPause;
    /// <summary>
    /// Number of objects tagged MissionPoint, counted in Start after the level prefab has been
    /// spawned.
    /// </summary>
    public int missionCount;
    public GameObject finalPoint;
    public bool EditorLevel;
    public string[] MusicList;
    /// <summary>
    /// Index into MusicList of the playing track; -1 means the playlist is stopped, and
    /// PlayNextMuisc cycles through 0 to the last index, then -1, then 0 again.
    /// </summary>
    public int nowMuiscIndex;
    int nowGoods;
    float s1Time;
    float s2Time;
    float s3Time;

    /// <summary>
    /// Set in Awake; if two instances exist, the last one to wake is kept.
    /// </summary>
    public static CarParkGameRule single;
    #endregion
    #region Variable
    /// <summary>
    /// Read in Awake, so it is ready before Start chooses the level prefab and the clock direction.
    /// </summary>
    public bool isFreeMode;

    public GameObject freeModeTip;
    public GameObject oilButton;
    public GameObject treeStars;
    #endregion

    void Awake()
    {
        single = this;
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        isFreeMode = ModeInfo.GetSington().IsInFreeMode();
        if (isFreeMode)
        {
            oilButton.SetActive(true);
            treeStars.SetActive(false);
        }
    }

    void OnDestroy() {
    }
    void Start() {
        // Mission data for the saved level is handed over before anything is spawned; level caches
        // the same number for failAddTimeYes and the star money in ShowWinUI.
        ingameMission.InitData(Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel));
        level = Main.Sington().GetUserData().nowlevel;
        ChangeToLookMain();
        // Subscribes to the notifications handled by MissionComplete and OutSide below, which take
        // the posted Notification.
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "OutSide");
        Invoke("PlayMusic", 0.1f);

        if (isFreeMode)
        {
            // Free mode always spawns Level/Level100, whatever nowlevel holds, and starts the
            // clock at 1 so Update counts it up.
            Instantiate(Resources.Load("Level/Level" + 100));
            time = 1;
        }
        else
        {
            // Editor levels spawn no prefab and also count up from 1; normal levels count down
            // from the level's Time limit.
            if (!EditorLevel)
            {
                Instantiate(Resources.Load("Level/Level" + Main.Sington().GetUserData().nowlevel));
                time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).Time;
            }
            else {
                time = 1;
            }
        }
        // The bus prefab is chosen by the user's nowcar under Resources/Bus; its controller
        // becomes userCar and the camera follows it.
        GameObject usebus = (GameObject)Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowcar));
        userCar = usebus.GetComponent<RCCCarControllerV2>();
        followCamera.target = usebus.transform;
        OverrideLanvozaCamera[] cameraOverrides = usebus.GetComponents<OverrideLanvozaCamera>();
        for (int i = 0; i < cameraOverrides.Length; i++)
        {
            cameraOverrides[i].OverrideTargetData(followCamera);
        }
        // Counted after the level has been instantiated, so the spawned level's mission points are
        // included.
        missionCount = GameObject.FindGameObjectsWithTag("MissionPoint").Length;
        // Starts in button 3's camera, the back view that ChangeBackCameraFar and Near rename;
        // userCar must already be set, since ChangeCameraByName reads its CarMachineCtrl.
        ChangeCameraByName(uiCtrl.cameraButtons[3].gameObject);
        // The arrow target is recomputed once a second rather than every frame, starting 0.1 s in.
        InvokeRepeating("FreashLookTarget", 0.1f, 1);

        GoogleAnalyticsV4.instance.LogEvent("PLay Level", Main.Sington().GetUserData().nowlevel.ToString(), "money", 0);
    }

    public void showTaskPanel()
    {
        taskpanel.showTaskPanel();

        UITween.ShowTween("taskPanel");
    }

    public void closeTaskPanel() {
        UITween.HideTween("taskPanel");
    }

    /// <summary>
    /// Coroutine behind ResetCarPosition: it fades, lifts the bus and any attached cab 1000 units
    /// up, waits, clears traffic, then places the bus at the traffic system's saved position and
    /// angle with the cab at its Connect child. The bus stays kinematic until CarSetPoint runs 0.1
    /// s later.
    /// </summary>
    IEnumerator SetCarPosition()
    {
        var car = userCar.transform;
        FadeEffect.DoFade(0.5f, gameObject, "SetCarPosition", 0.5f);
        yield return new WaitForSeconds(0.5f);
        userCar.transform.Translate(0, 1000, 0);
        if (car.GetComponent<PartyBus>().nowConnetBody != null)
        {
            var nowCab = car.GetComponent<PartyBus>().nowConnetBody;
            nowCab.transform.Translate(0, 1000, 0);
        }
        yield return new WaitForSeconds(0.1f);
        trafficSystem.ClearCars();
        // Made kinematic so physics does not move the body while it is being placed; CarSetPoint
        // turns this back off.
        car.GetComponent<Rigidbody>().isKinematic = true;
        car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        car.position = trafficSystem.oldCarPosition;
        // Translate works in local space, so the 2-unit lift follows the bus's old orientation and
        // the 1-unit lift follows the restored angle.
        car.Translate(0, 2, 0);
        car.eulerAngles = trafficSystem.oldCarAngle;
        car.Translate(0, 1, 0);
        if (car.GetComponent<PartyBus>().nowConnetBody != null)
        {
            var nowCab = car.GetComponent<PartyBus>().nowConnetBody;
            // Placed only after the bus has moved, so the cab lands at the bus's new Connect point
            // with the same heading and no velocity.
            nowCab.transform.position = car.FindChild("Connect").position;
            nowCab.transform.eulerAngles = car.eulerAngles;
            nowCab.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            nowCab.GetComponent<Rigidbody>().velocity = Vector3.zero;

        }
        Invoke("CarSetPoint", 0.1f);
        car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
    }
    [ContextMenu("ResetCar")]
    public void ResetCarPosition()
    {

        StartCoroutine(SetCarPosition());
    }


    void CarSetPoint()
    {
        // Returns the bus to normal physics with zero velocity and also stops any attached cab, so
        // the reset car starts at rest.
        var gameRule = MonoBehaviour.FindObjectOfType<CarParkGameRule>();
        gameRule.userCar.GetComponent<Rigidbody>().isKinematic = false;
        gameRule.userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
        if (userCar.GetComponent<PartyBus>().nowConnetBody != null)
        {
            var nowCab = userCar.GetComponent<PartyBus>().nowConnetBody;
            nowCab.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    public void OpenTubeMode()
    {
        // The rain object is toggled only when the scene changer's weather value is 3;
        // CloseTubeMode restores it under the same check.
        if (sceneChanger.nowWeaher == 3)
        {
            sceneChanger.rain.SetActive(false);
        }
    }

    public void CloseTubeMode()
    {
        if (sceneChanger.nowWeaher == 3)
        {
            sceneChanger.rain.SetActive(true);
        }
    }
    void FreashLookTarget()
    {
        // While arrowLookOther is set, GetNearestTarget is asked for other targets; a null answer
        // then means none is left, and the arrow switches back to the main target.
        arrow.lookTarget = ingameMission.GetNearestTarget(userCar.transform, arrowLookOther);
        if (arrowLookOther && arrow.lookTarget == null)
        {
            ChangeToLookMain();
        }
    }

    public void ChangeToLookOther()
    {
        arrow.ChangeColor(Color.red);
        arrowLookOther = true;
    }
    public void ChangeToLookMain()
    {
        arrow.ChangeColor(Color.green);
        arrowLookOther = false;
    }


    /// <summary>
    /// The crash result is shown one second later through DeadAndSetCameraFix.
    /// </summary>
    public void CarDead()
    {
        Invoke("DeadAndSetCameraFix", 1);
    }

    void OutSide(NotificationCenter.Notification note)
    {
        CarDead();
    }

    void DeadAndSetCameraFix()
    {
        // An empty object frozen at the bus's last pose becomes the camera target, so the camera
        // stops following the bus; the object is not destroyed here.
        GameObject deadPoint = new GameObject();
        deadPoint.transform.position = userCar.transform.position;
        deadPoint.transform.eulerAngles = userCar.transform.eulerAngles;
        followCamera.target = deadPoint.transform;
        followCamera.ChangeCameraByName("CarBack", true);
        followCamera.nowFollowData.useShake = false;
        ShowOutSideOver();
    }

    /// <summary>
    /// Advances the radio and restarts the playlist when the index comes back to 0. With three
    /// tracks, going from -1 to 0 returns "Radio 1", and going from 2 to 3 stops the playlist, sets
    /// the index to -1 and returns an empty string.
    /// </summary>
    public string PlayNextMuisc()
    {
        nowMuiscIndex++;

        if (nowMuiscIndex < MusicList.Length)
        {
            if (nowMuiscIndex == 0)
            {
                MasterAudio.StartPlaylist("InGame");
            }

            MasterAudio.TriggerPlaylistClip(MusicList[nowMuiscIndex]);
            return "Radio " + (nowMuiscIndex + 1);
        }
        else
        {
            MasterAudio.StopPlaylist();
            nowMuiscIndex = -1;
            return string.Empty;
        }
    }

    void PlayMusic()
    {
        // Starts the "InGame" playlist at the first track.
        nowMuiscIndex = 0;
        MasterAudio.StartPlaylist("InGame");
    }

    public float time = 100;
    public float hp = 3;
    public int level = 1;
    void Update() {
        // Normal levels count down and stop decreasing once time reaches zero, so time ends at
        // most one frame's delta below zero; free and editor levels count up without limit.
        if (!EditorLevel && !isFreeMode)
        {
            if (time > 0)
            {
                time -= Time.deltaTime;
            }
        }
        else {
            time += Time.deltaTime;
        }
        // isFail lets the continue prompt open only once; because time stays at or below zero,
        // failAddTimeYes has to both add time and clear isFail.
        if (time <= 0 && isFail == false)
        {
            isFail = true;
            TimeManager.scale = 0;
            // The Yes and No handlers are passed as method-name strings, so renaming
            // failAddTimeYes or failAddTimeNo means changing these strings too.
            InfoWindowsCtrl.AddInfo(gameObject, "Do you want to watch ad to continue the game?", "failAddTimeYes", false, "failAddTimeNo");
        }
        if (followCamera.nowFollowData.name == "FristCamera")
        {
            // Time spent in the FristCamera view is added up on every frame that camera is active.
            ingameMission.firstCameraKeepTime += Time.deltaTime;
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            PlayNextMuisc();
        }
        // While paused, the scale is forced to 0 every frame, overriding the 0.5 set on a crash or
        // a win; HidePause clears the flag.
        if (isPause)
        {
            TimeManager.scale = 0;
        }
    }

    public void failAddTimeNo()
    {
        hasFail();
    }

    public void failAddTimeYes()
    {
        // Adds a whole level limit to what is left: with a Time of 120 and time at -0.01, play
        // resumes at 119.99.
        time += Main.Sington().GetNowLevelData(level).Time;
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        isFail = false;
        TimeManager.scale = 1;
    }

    public void hasFail()
    {
        // isFail stays set, so Update never reopens the continue prompt; the fail panel follows
        // one second later.
        isFail = true;
        uiCtrl.ShowInfo("Time Out!");
        DOVirtual.DelayedCall(1, ShowFail);
        MasterAudio.PlaySound("TimeOut");
    }

    void ShowFail()
    {

        if (level == 1)
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        else
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        // Freezes the game and marks it paused, so Update holds the scale at 0 while the fail
        // panel is up; OpenFail opens the panel only once.
        TimeManager.scale = 0;
        isPause = true;
        uiCtrl.OpenFail();
        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("Fail");
    }

    void ShowOutSideOver()
    {
        // Half-speed slow motion for the two seconds before the fail panel appears.
        TimeManager.scale = 0.5f;
        uiCtrl.ShowInfo("Accident!");
        DOVirtual.DelayedCall(2, ShowFail);
        MasterAudio.PlaySound("TimeOut");
    }

    void MissionComplete(NotificationCenter.Notification note)
    {
        TimeManager.scale = 0.5f;
        MasterAudio.StopAllPlaylists();
        // Reaching the goal always earns star 1; stars 2 and 3 are set through
        // CompleteInGameMission and FailInGameMission.
        ingameMission.star1 = true;
        ingameMission.FreashStars();
        MasterAudio.PlaySound("LevelComplete");
        DOVirtual.DelayedCall(2, ShowWinUI);
    }

    /// <summary>
    /// Deselects every camera button, selects the pressed one and applies the camera named by its
    /// buttonName. The FristCamera view also switches the car's CarMachineCtrl and shows the
    /// ArrowInCab tween, and every other view undoes both.
    /// </summary>
    public void ChangeCameraByName(GameObject buttontarget)
    {
        for (int i = 0; i < uiCtrl.cameraButtons.Length; i++)
        {
            uiCtrl.cameraButtons[i].ChangeToNormal();
        }
        nowCameraName = buttontarget.GetComponent<TwoStateButton>().buttonName;
        buttontarget.GetComponent<TwoStateButton>().ChangeToSelect();
        followCamera.ChangeCameraByName(nowCameraName, true);
        if (nowCameraName == "FristCamera")
        {
            userCar.GetComponent<CarMachineCtrl>().SetFristCamera();
            UITween.ShowTween("ArrowInCab");
        }
        else
        {
            userCar.GetComponent<CarMachineCtrl>().SetNoFristCamera();
            UITween.HideTween("ArrowInCab");
        }
    }

    public void ChangeBackCameraFar()
    {
        // Far and Near rename button 3 between CarBack2 and CarBack. The camera changes right away
        // only if the other back view is active; otherwise the new name takes effect on the next
        // press.
        uiCtrl.cameraButtons[3].GetComponent<TwoStateButton>().buttonName = "CarBack2";
        if (followCamera.nowFollowData.name == "CarBack")
        {
            ChangeCameraByName(uiCtrl.cameraButtons[3].gameObject);
        }
    }

    public void ChangeBackCameraNear()
    {
        uiCtrl.cameraButtons[3].GetComponent<TwoStateButton>().buttonName = "CarBack";
        if (followCamera.nowFollowData.name == "CarBack2")
        {
            ChangeCameraByName(uiCtrl.cameraButtons[3].gameObject);
        }
    }

    public void ChangeBackCameraAngle45()
    {
        followCamera.GetComponent<CarBackCameraDeal>().useAngel = true;
    }
    public void ChangeBackCameraAngle0()
    {
        if (followCamera != null)
        {
            followCamera.GetComponent<CarBackCameraDeal>().useAngel = false;
        }
    }

    public void FreshTip() {
        // The tip appears when free mode is unlocked and the PlayerPrefs value under the
        // HaveEnteredFreeMode key is 0, which is also what a missing key reads as; if free mode is
        // unlocked and has already been entered, the tip is left as it is.
        if (ModeInfo.GetSington().UnlockFreeMode()) {
            if (PlayerPrefs.GetInt(ModeInfo.GetSington().HaveEnteredFreeMode) == 0)
            {
                freeModeTip.SetActive(true);
            }
        }
        else {
            freeModeTip.SetActive(false);
        }
    }

    /// <summary>
    /// Settles a win: it freezes the game, opens the win panel, plays one star tween and sound per
    /// earned star, adds bonuses and money to the saved data and unlocks the next level. Each star
    /// adds 0.3 s to the 1 s delay before the winOver tween.
    /// </summary>
    void ShowWinUI()
    {
        if (level == 1)
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        else
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        TimeManager.scale = 0;
        isPause = true;
        uiCtrl.OpenWin();
        // b1 to b3 hold each mission's bonus: the repeat bonus on every win plus the first-time
        // bonus once. With mission1exBouns 10 and mission1bouns 50, the first win gives 60 and
        // later wins give 10.
        int b1 = 0;
        int b2 = 0;
        int b3 = 0;
        // All result tweens are set to hidden first, so only the earned stars appear.
        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("winOverButton");
        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");
        int starNum = 0;
        float delayTime = 1;
        if (ingameMission.star1)
        {
            delayTime += 0.3f;
            UITween.ShowTween("Star1");
            b1 += Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).mission1exBouns;
            if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).mission1complete == false)
            {
                Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).mission1complete = true;
                b1 += Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).mission1bouns;
            }
            starNum = starNum + 1;
            // Sounds follow the running count, not the star index: earning stars 1 and 3 plays
            // level_star1 and level_star2.
            MasterAudio.PlaySound("level_star" + starNum, 1, 1, 1);
        }
        if (ingameMission.star2)
        {
            UITween.ShowTween("Star2");
            delayTime += 0.3f;
            b2 += Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).mission2exBouns;
            if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).mission2complete == false)
            {
                Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).mission2complete = true;
                b2 += Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).mission2bouns;
            }
            starNum = starNum + 1;
            MasterAudio.PlaySound("level_star" + starNum, 1, 1, 1);
        }
        if (ingameMission.star3)
        {
            UITween.ShowTween("Star3");
            delayTime += 0.3f;
            b3 += Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).mission3exBouns;
            if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).mission3complete == false)
            {
                Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).mission3complete = true;
                b3 += Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).mission3bouns;
            }
            starNum = starNum + 1;
            MasterAudio.PlaySound("level_star" + starNum, 1, 1, 1);
        }
        int money = 0;

        int starOffset = 0;
        // Money is paid only for stars above the level's best. Best 1, now 3: 2 × the level's
        // money.
        if (starNum > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars)
        {
            starOffset = starNum - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars;
            money = starOffset * Main.Sington().GetNowLevelData(level).money;
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars = starNum;
        }


        // Beating the level unlocks the next one, if there is one.
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) != null)
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;
        // The panel shows only the mission bonuses, not the star money.
        uiCtrl.SetWinInfo(b1, b2, b3);

        // The mission bonuses b1..b3 and the star money go to the player's money.
        Main.Sington().GetUserData().money += b1 + b2 + b3 + money;
        // winOverButton appears a second after winOver, and only once RatemeLevelHandler calls
        // back from CompleteLevel.
        DOVirtual.DelayedCall(delayTime, () => { UITween.ShowTween("winOver"); });
        FreshTip();
        DOVirtual.DelayedCall(delayTime + 1, () => {

            RatemeLevelHandler.GetInstance().CompleteLevel(Main.Sington().GetUserData().nowlevel.ToString(),
                ()=> {
                UITween.ShowTween("winOverButton");
            });
        });
    }

    public void closeDpadInputHelper()
    {
        // FindObjectsOfType returns only active objects, so helpers on inactive objects keep their
        // current state.
        var helpers = FindObjectsOfType<DpadInputHelper>();
        for (int i = 0; i < helpers.Length; i++)
        {
            helpers[i].enabled = false;
        }
    }
    public void openDpadInputHelper()
    {
        var helpers = FindObjectsOfType<DpadInputHelper>();
        for (int i = 0; i < helpers.Length; i++)
        {
            helpers[i].enabled = true;
        }
    }
    public void ShowPause()
    {
        // Pausing is ignored while the bus cannot be controlled.
        if (userCar.canControl == false)
        {
            return;
        }
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        TimeManager.scale = 0;
        isPause = true;
        closeDpadInputHelper();
        uiCtrl.OpenPause();
    }

    public void HidePause()
    {
        isPause = false;
        TimeManager.scale = 1;
        openDpadInputHelper();
        uiCtrl.ClosePause();
    }


    public void CompleteInGameMission(int index)
    {
        print(index);

        ingameMission.OpenStar(index);
        uiCtrl.ShowMissionInfo(ingameMission.SucceedInfo(index), true);
        ingameMission.FreashStars();
   
        taskpanel.showMissionComplete(index);
    }

    public void FailInGameMission(int index)
    {
        ingameMission.CloseStar(index);

        uiCtrl.ShowMissionInfo(ingameMission.FailInfo(index), false);
        ingameMission.FreashStars();

        taskpanel.showMissionFail(index);
    }

    /// <summary>
    /// Task list panel used by showTaskPanel and by the two mission result handlers.
    /// </summary>
    public TaskPlanel taskpanel;

    public void OnMenu()
    {
        // TimeManager.scale is reset before leaving, since the pause, fail and win screens leave
        // it at 0.
        TimeManager.scale = 1;
        Loading.LoadScene("Cover", "Loading");
    }
    public void OnLevelSelect()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("Garage", "Loading");

    }
    public void OnReset()
    {
        // A reset costs one PP and reloads the current scene. With none left, the PP canvas is
        // spawned and OnReset is subscribed to its success event, so a successful add retries this
        // method.
        if (PPSystem.Instance().nowPP > 0)
        {
            PPSystem.Instance().nowPP -= 1;
            TimeManager.scale = 1;
            Loading.LoadScene(Application.loadedLevelName, "Loading");
        }
        else {
            GameObject go = (GameObject) Instantiate(Resources.Load("PPAddCanvas"));
            go.GetComponent<PPAdderCanvas>().OnAddSucceed += OnReset;
        }
    }

    public void OnNextLevel()
    {
        // With no next level the game returns to the cover; if the next level is in another scene
        // it goes to the garage without advancing nowlevel; otherwise nowlevel advances before the
        // garage loads.
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
        {
            Loading.LoadScene("Cover", "Loading");
            return;
        }
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).belongscene != Main.Sington().GetUserData().nowScene)
        {
            Loading.LoadScene("Garage", "Loading");
            return;
        }
        Main.Sington().GetUserData().nowlevel = Main.Sington().GetUserData().nowlevel + 1;

        Loading.LoadScene("Garage", "Loading");
    }
}
