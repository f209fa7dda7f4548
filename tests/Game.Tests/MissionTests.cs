/*
 * Drives mission detectors and tip nodes in the loaded level, then checks the results on the
 * level's InGameMission stars, its UI panels and Time.timeScale. Time passes only through
 * Scene.Run, in 0.05 s frames. Contacts arrive as trigger and collision messages sent by Scene.
 * Detectors come from Add, which fills in an inactive object before activating it. Completes and
 * the CarNeedDetect loop close star 1 before each check, so a star opened earlier in the same test
 * cannot pass the next one.
 */
using System;
using UnityEngine;
using Xunit;

public class MissionTests
{
    // Added as a level prefab would: fields set before the object wakes.
    static T Add<T>(Action<T> set = null, int mission = 1) where T : Component
    {
        var go = Scene.Inactive(typeof(T).Name);
        var d = go.AddComponent<T>();
        // GetField returns null for a type with no public missionId field, and the ?. then skips
        // the write. Mission n is read back in these tests as star n; for example,
        // FlashLightDetect with mission 2 is checked through star2.
        typeof(T).GetField("missionId")?.SetValue(d, mission);
        set?.Invoke(d);
        go.SetActive(true);
        return d;
    }

    static TipNode Tip(string name, bool start, float delay) => Add<TipNode>(t =>
    {
        t.name = name;
        t.isStartNode = start;
        t.delayTime = delay;
        t.tip = Scene.New("Tip", t.transform);
    });

    // Level 1 with the hazard lights and indicators missions and the "(Level1Tip3)" tip; hazard lights on.
    static CarMachineCtrl FlashMissions(float tipDelay, out TipNode tip)
    {
        var machine = Scene.Level().userCar.GetComponent<CarMachineCtrl>();
        tip = Tip("(Level1Tip3)", false, tipDelay);
        Add<DoubleFlashDetect>();
        Add<FlashLightDetect>(mission: 2);
        // Both detectors exist before the hazard lights go on. Star 1 then opens between 0.9 and
        // 1.2 s later.
        machine.ToggleDoubleFlash();
        return machine;
    }

    static Transform Find(string name) => GameObject.Find(name).transform;

    // Star 1 stays off for a second with the detector added, then comes on a second after act.
    static void Completes(InGameMission m, Action act)
    {
        // Run(1) is 20 frames of Scene.Step.
        m.CloseStar(1);
        Scene.Run(1);
        Assert.False(m.star1);
        act();
        Scene.Run(1);
        Assert.True(m.star1);
    }

    [Fact]
    public void ParkingInBothTriggersCompletesTheNodeAndOpensTheWinScreen()
    {
        var rule = Scene.Level();
        var bus = rule.userCar;
        var node = GameObject.Find("ParkNode").GetComponent<MissionNode>();
        Scene.Enter(Find("Front"), bus);
        Scene.Run(0.2f);
        Assert.True(node.isActive);
        Scene.Enter(Find("Back"), bus);
        Scene.Run(0.1f);
        Assert.False(node.isActive);
        Assert.True(rule.ingameMission.star1);
        // Finishing the park slows time to half speed. The win panel appears only after the
        // following 2.5 s, and by then time is stopped.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.False(rule.uiCtrl.win.activeSelf);
        Scene.Run(2.5f);
        Assert.True(rule.uiCtrl.win.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Leaving after parking is not a failed park.
        Scene.Exit(Find("Front"), bus);
        Scene.Exit(Find("Back"), bus);
        Scene.Run(0.1f);
        // LeavingTheParkAreaUnparkedFailsParkFaildetect shows that the same exit without a
        // finished park counts as a fail; here parkFailTimes stays 0.
        Assert.Equal(0, rule.ingameMission.parkFailTimes);
    }

    [Fact]
    public void LeavingTheParkAreaUnparkedFailsParkFaildetect()
    {
        var rule = Scene.Level();
        Add<ParkFaildetect>(mission: 2);
        Scene.Enter(Find("Front"), rule.userCar);
        Scene.Run(0.1f);
        // ParkFaildetect has mission 2, so star2 is open while the bus is inside Front and closes
        // once it leaves unparked.
        Assert.True(rule.ingameMission.star2);
        Scene.Exit(Find("Front"), rule.userCar);
        Scene.Run(0.1f);
        Assert.Equal(1, rule.ingameMission.parkFailTimes);
        Assert.False(rule.ingameMission.star2);
    }

    [Fact]
    public void TipShowsAfterItsDelayFreezesAndClosesOnALateClick()
    {
        Scene.Level();
        var node = Tip("Tip1", true, 1);
        // The delay is 1 s. After 0.5 s (10 frames) the tip is still hidden; after 1.2 s in total
        // it is showing.
        Scene.Run(0.5f);
        Assert.False(node.tip.activeSelf);
        Scene.Run(0.7f);
        Assert.True(node.tip.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // A click right after the tip shows is ignored, since the tip is still up 0.5 s later. The
        // second click, about 1.1 s after the tip showed, closes it and restores time scale 1.
        Host.Click(0);
        Scene.Run(0.5f);
        Assert.True(node.tip.activeSelf);
        Scene.Run(0.6f);
        Host.Click(0);
        Scene.Run(0.1f);
        Assert.False(node.tip.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Level1Tip3ShowsOnceAfterTheFlashMissions()
    {
        var machine = FlashMissions(0, out var tip);
        var m = CarParkGameRule.single.ingameMission;
        // With delay 0, the tip shows together with star 1.
        Scene.Run(0.9f);
        Assert.False(m.star1 || tip.tip.activeSelf);
        Scene.Run(0.3f);
        Assert.True(m.star1 && tip.tip.activeSelf);
        Scene.Run(1.1f);
        Host.Click(0);
        Scene.Run(0.1f);
        Assert.True(tip.used);
        // The left indicator alone leaves star2 closed for 1.5 s. Star2 opens only once the right
        // indicator is on too, and the used tip does not reappear.
        machine.ToggleLeftFlash();
        Scene.Run(1.5f);
        Assert.False(m.star2);
        machine.ToggleRightFlash();
        Scene.Run(1.5f);
        Assert.True(m.star2);
        Assert.False(tip.tip.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // With a delay, the indicators mission finishing before the tip shows does not queue it again.
        machine = FlashMissions(1, out tip);
        Scene.Run(0.5f);
        machine.ToggleLeftFlash();
        machine.ToggleRightFlash();
        Scene.Run(2.2f);
        Assert.True(CarParkGameRule.single.ingameMission.star2 && tip.tip.activeSelf);
        Scene.Run(1.1f);
        Host.Click(0);
        // The tip is still hidden 1.5 s after closing, so finishing the indicators mission early
        // did not show it a second time.
        Scene.Run(1.5f);
        Assert.False(tip.tip.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CompletingDetectorsOpenTheirStar()
    {
        var rule = Scene.Level();
        var m = rule.ingameMission;
        var bus = rule.userCar;
        var body = bus.GetComponent<Rigidbody>();
        var machine = bus.GetComponent<CarMachineCtrl>();
        // The level's own 100 m distance mission.
        bus.transform.position += new Vector3(0, 0, 60);
        Scene.Run(0.1f);
        Assert.False(m.star2);
        bus.transform.position += new Vector3(0, 0, 50);
        Scene.Run(0.1f);
        Assert.True(m.star2 && m.starIcons[1].activeSelf);
        Assert.Equal("Mission complete: Drive 100 metres", rule.uiCtrl.missionInfoUI.info.text);
        Assert.True(rule.taskpanel.doneMarks[1].activeSelf);
        Assert.False(rule.taskpanel.failMarks[1].activeSelf);

        // Driving with arrows (CtrlType 0) does not count for the wheel mission.
        body.velocity = new Vector3(0, 0, 10);
        Add<CtrlDetect>(d => d.keepTime = 0.5f);
        Completes(m, () => PlayerPrefs.SetInt("CtrlType", 1));
        Add<KeepMaxSpeedDetect>(d => d.keepTime = 0.5f);
        Completes(m, () => body.velocity = new Vector3(0, 0, 25));
        Add<swperDetect>(d => d.keepTime = 0.5f);
        Completes(m, machine.ToggleSwper);
        Add<FirstCameraDetect>(d => d.keepTime = 0.5f);
        Completes(m, () => rule.ChangeCameraByName(rule.uiCtrl.cameraButtons[1].gameObject));
    }

    [Fact]
    public void CarNeedDetectChecksTheBusDataAfterTwoSeconds()
    {
        var m = Scene.Level().ingameMission;
        var checks = new (Action<CarNeedDetect>, bool)[]
        {
            (d => { d.needCar = d.needPaint = d.needWheel = d.needFullLevel = true; d.CarName = "Bus1"; d.paintId = 2; }, true),
            (d => { d.needCar = true; d.CarName = "Bus2"; }, false),
            (d => d.needPaint = true, false),
            (d => { d.needWheel = true; d.wheelId = 2; }, false),
            (d => { d.needFullLevel = true; Main.Sington().GetUserData().nowcar = "Bus2"; }, false),
        };
        // Only the first tuple's needs all match the loaded bus and user data. Each of the other
        // four asks for one value that differs, for example CarName Bus2, or nowcar changed to
        // Bus2 for the full-level need.
        foreach (var (set, done) in checks)
        {
            m.CloseStar(1);
            Add(set);
            // 1.9 s (38 frames) is too early for the check. The next 0.2 s passes the two-second
            // mark, and only then does star1 match the expected result.
            Scene.Run(1.9f);
            Assert.False(m.star1);
            Scene.Run(0.2f);
            Assert.Equal(done, m.star1);
        }
    }

    [Fact]
    public void FailingDetectorsCloseTheirStar()
    {
        var rule = Scene.Level();
        var m = rule.ingameMission;
        var bus = rule.userCar;
        Add<CarHitDetect>(d => d.onlyNpc = true);
        Scene.Run(0.1f);
        Assert.True(m.star1 && m.star3);
        Scene.Hit(bus, Scene.Add<BoxCollider>("Wall"));
        Scene.Run(0.1f);
        // The level's own no-hit mission 3 counts every hit; the NPC-only one does not.
        Assert.True(m.star1);
        Assert.False(m.star3 || m.starIcons[2].activeSelf);
        Assert.Equal("Mission failed: Do not hit any car", rule.uiCtrl.missionInfoUI.info.text);
        Assert.True(rule.taskpanel.failMarks[2].activeSelf);
        Assert.False(rule.taskpanel.doneMarks[2].activeSelf);
        Scene.Hit(bus, rule.trafficSystem.transform.GetChild(0));
        Scene.Run(0.1f);
        Assert.False(m.star1);

        Add<InGameTimeDetect>(d => d.maxTime = 2);
        // With maxTime 2, star 1 (closed by the NPC hit) is open again at 1 s and closed at 3 s,
        // once the limit has passed.
        Scene.Run(1);
        Assert.True(m.star1);
        Scene.Run(2);
        Assert.False(m.star1);

        bus.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
        Add<LowSpeedDetect>(d => d.keepTime = 1);
        // With keepTime 1, driving at 10 m/s keeps star 1 open. Resting for 1.2 s, which is longer
        // than keepTime, closes it.
        Scene.Run(2);
        Assert.True(m.star1);
        bus.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Scene.Run(1.2f);
        Assert.False(m.star1);
    }

    [Fact]
    public void GetExDataCollectsTheNamedValuesFresh()
    {
        Scene.Fresh();
        var d = Scene.New("Need").AddComponent<CarNeedDetect>();
        d.exData["old"] = 1;
        d.CarName = "Bus1";
        // GetExData rebuilds the dictionary: the stale key is gone, the eight named values are
        // present, and a later call picks up the changed paintId.
        d.GetExData();
        Assert.False(d.exData.ContainsKey("old"));
        Assert.Equal(8, d.exData.Count);
        Assert.Equal("Bus1", d.exData["CarName"]);
        d.paintId = 3;
        d.GetExData();
        Assert.Equal(3, d.exData["paintId"]);
    }
}
