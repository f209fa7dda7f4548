/*
 * Checks the level's UI panels, the loading screen, camera switching and several small scene
 * components by stepping frames through Scene and Host. Panel state is read through ScaleOf, where
 * a tween's x scale of 1 means fully open and 0 fully closed, and through the activeSelf of panel
 * and tick objects. Tests that build their own objects start from Scene.Fresh; the others start
 * from Scene.Level.
 */
using System.Linq;
using CnControls;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
    /// <summary>
    /// FindObjectsOfTypeAll also returns inactive objects, so hidden panels can still be measured.
    /// First throws if no tween has that name.
    /// </summary>
    static float ScaleOf(string piece) => Resources.FindObjectsOfTypeAll<UITween>().First(t => t.tweenName == piece).transform.localScale.x;

    /// <summary>
    /// The summed red, green and blue difference must stay under 0.02; alpha is not compared.
    /// </summary>
    static void Near(Color want, Renderer door) { var c = door.material.color; Assert.True(Mathf.Abs(want.r - c.r) + Mathf.Abs(want.g - c.g) + Mathf.Abs(want.b - c.b) < 0.02f); }

    [Fact]
    public void ClockShowsTimeLeftAndInfoFillsBothTexts()
    {
        var rule = Scene.Level();
        var ui = rule.uiCtrl;
        // 125.7 s is 2 min 5.7 s. The fraction is dropped, giving 02:05.
        Assert.Equal("02:05", ui.GetTimeString(125.7f));
        rule.time = 125.7f;
        Host.Frame(Scene.Step);
        Assert.Equal("02:05", ui.gameTimeText.text);
        ui.ShowInfo("Accident!");
        // Straight after ShowInfo the tween is still at scale 0. After 0.35 s (7 frames), both
        // texts are filled and the tween is fully open.
        Assert.Equal(0, ScaleOf("ShowInfo"));
        Scene.Run(0.35f);
        Assert.Equal("Accident!", ui.infoText.text);
        Assert.Equal("Accident!", ui.failInfoText.text);
        Assert.Equal(1, ScaleOf("ShowInfo"));
    }

    [Fact]
    public void PanelsTweenWhilePausedAndFailOpensOnce()
    {
        var rule = Scene.Level();
        var ui = rule.uiCtrl;
        rule.ShowPause();
        // Time.timeScale is 0 while paused, yet the pause tween still reaches full scale.
        Scene.Run(0.35f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(ui.pause.activeSelf);
        Assert.Equal(1, ScaleOf("Pause"));
        ui.ClosePause();
        // After closing, the scale reaches 0 by 0.9 s, but the panel stays active until 1.05 s.
        Scene.Run(0.9f);
        Assert.Equal(0, ScaleOf("Pause"));
        Assert.True(ui.pause.activeSelf);
        Scene.Run(0.15f);
        Assert.False(ui.pause.activeSelf);

        ui.OpenWin();
        ui.OpenFail();
        Scene.Run(0.35f);
        // A second OpenFail on an already open panel leaves it at full scale instead of starting
        // it over.
        ui.OpenFail();
        Assert.True(ui.win.activeSelf && ui.fail.activeSelf);
        Assert.Equal(1, ScaleOf("win"));
        Assert.Equal(1, ScaleOf("Fail"));
    }

    [Fact]
    public void WinRowsTickOnlyNonZeroBonuses()
    {
        var ui = Scene.Level().uiCtrl;
        ui.SetWinInfo(5, 0, 7);
        Assert.Equal(new[] { "+5", "+0", "+7", "12" }, new[] { ui.Bonue1.text, ui.Bonus2.text, ui.Bonus3.text, ui.totalBonus.text });
        // Bonuses 5, 0 and 7 total 12. The middle tick stays off because its bonus is 0.
        Assert.Equal(new[] { true, false, true }, new[] { ui.yes1, ui.yes2, ui.yes3 }.Select(y => y.select.activeSelf));
    }

    [Fact]
    public void AsyncLoadingFillFollowsProgressThenLoads()
    {
        Scene.Fresh();
        Host.Scene("Target", () => new GameObject("Target"));
        Loading.loadName = "Target";
        Application.LoadLevel("Loading");
        // At 0.9 s the fill is still 0. By 1.5 s it lies between 0.2 and 0.6, and by 2.5 s the
        // target scene is loaded.
        Scene.Run(0.9f);
        var image = Object.FindObjectOfType<Loading>().image;
        Assert.Equal(0, image.fillAmount);
        Scene.Run(0.6f);
        Assert.InRange(image.fillAmount, 0.2f, 0.6f);
        Scene.Run(1);
        Assert.Equal("Target", Application.loadedLevelName);
    }

    [Fact]
    public void TimedLoadingFillsThenFadesIntoTheSceneOnce()
    {
        Scene.Fresh();
        int loads = 0;
        Host.Scene("Target", () => loads++);
        Loading.loadName = "Target";
        var go = Scene.Inactive("Loading");
        var loading = go.AddComponent<Loading>();
        loading.isAsync = false;
        loading.keepTime = 2;
        loading.image = go.AddComponent<Image>();
        go.SetActive(true);
        Scene.Run(1.5f);
        // The fill is elapsed time over keepTime: 1.5 / 2 = 0.75. At 2.4 s nothing has loaded yet,
        // and by 4.4 s the scene factory has run exactly once.
        Assert.Equal(0.75f, loading.image.fillAmount, 3);
        Scene.Run(0.9f);
        Assert.Equal(0, loads);
        Scene.Run(2);
        Assert.Equal(1, loads);
    }

    [Fact]
    public void CameraButtonsSetModeAndCockpit()
    {
        var rule = Scene.Level();
        var buttons = rule.uiCtrl.cameraButtons;
        var cockpit = rule.userCar.GetComponent<CarMachineCtrl>().cockpit;
        rule.ChangeCameraByName(buttons[1].gameObject);
        Scene.Run(0.35f);
        Assert.Equal("FristCamera", rule.followCamera.nowFollowData.name);
        Assert.True(cockpit.activeSelf);
        Assert.Equal(1, ScaleOf("ArrowInCab"));
        Assert.Equal(new[] { false, true, false, false }, buttons.Select(b => b.select.activeSelf));
        rule.ChangeCameraByName(buttons[2].gameObject);
        Scene.Run(0.35f);
        Assert.Equal("Side", rule.followCamera.nowFollowData.name);
        Assert.False(cockpit.activeSelf);
        Assert.Equal(0, ScaleOf("ArrowInCab"));
    }

    [Fact]
    public void FarAndNearSwitchOnlyFromTheOtherRearView()
    {
        var rule = Scene.Level();
        var rear = rule.uiCtrl.cameraButtons[3];
        // From the near rear view, Far switches to CarBack2 and renames the rear button; Near then
        // goes back to CarBack.
        rule.ChangeBackCameraFar();
        Assert.Equal("CarBack2", rear.buttonName);
        Assert.Equal("CarBack2", rule.followCamera.nowFollowData.name);
        rule.ChangeBackCameraNear();
        Assert.Equal("CarBack", rule.followCamera.nowFollowData.name);
        rule.ChangeCameraByName(rule.uiCtrl.cameraButtons[0].gameObject);
        // From the Top view, Far changes nothing. Reselecting the rear button afterwards gives
        // CarBack2.
        rule.ChangeBackCameraFar();
        Assert.Equal("Top", rule.followCamera.nowFollowData.name);
        rule.ChangeCameraByName(rear.gameObject);
        Assert.Equal("CarBack2", rule.followCamera.nowFollowData.name);
    }

    [Fact]
    public void TiltPitchesOnlyTheRearView()
    {
        var rule = Scene.Level();
        var camera = rule.followCamera.transform;
        rule.ChangeBackCameraAngle45();
        Host.Frame(Scene.Step);
        // Precision 2 compares to two decimal places. The Top view keeps its own 60 degree pitch,
        // and Angle0 on the rear view leaves a pitch of 20 degrees, not 0.
        Assert.Equal(45, camera.eulerAngles.x, 2);
        rule.ChangeCameraByName(rule.uiCtrl.cameraButtons[0].gameObject);
        Host.Frame(Scene.Step);
        Assert.Equal(60, camera.eulerAngles.x, 2);
        rule.ChangeCameraByName(rule.uiCtrl.cameraButtons[3].gameObject);
        rule.ChangeBackCameraAngle0();
        Host.Frame(Scene.Step);
        Assert.Equal(20, camera.eulerAngles.x, 2);
    }

    [Fact]
    public void BusPresetOverridesCameraAndReadStoresACopy()
    {
        var rule = Scene.Level();
        var follow = rule.followCamera;
        var preset = rule.userCar.GetComponent<OverrideLanvozaCamera>();
        // At load, the preset's data object is the camera's current data itself, not a copy.
        Assert.Same(preset.cameraData, follow.nowFollowData);
        Assert.Equal(14, follow.followDatas.First(d => d.name == "CarBack").distance);
        rule.ChangeCameraByName(rule.uiCtrl.cameraButtons[0].gameObject);
        preset.ReadNowCameraData();
        // Changing the camera's data after ReadNowCameraData leaves the preset at 30, so the read
        // stored a copy of the Top data.
        follow.nowFollowData.distance = 99;
        Assert.Equal("Top", preset.cameraName);
        Assert.Equal(30, preset.cameraData.distance);
        Assert.Equal(60, preset.cameraData.angleOffset.x);
    }

    [Fact]
    public void ControlChoiceIsStoredAndTicked()
    {
        Scene.Fresh();
        PlayerPrefs.SetInt("CtrlType", 2);
        var choose = Scene.Add<CtrlChoose>("Ctrl");
        choose.yess = new[] { Scene.New("A"), Scene.New("B"), Scene.New("C") };
        Host.Frame(Scene.Step);
        // CtrlType is a zero-based index into yess: a stored 2 ticks the third object, and Choose2
        // stores 1 and ticks the second.
        Assert.Equal(new[] { false, false, true }, choose.yess.Select(y => y.activeSelf));
        choose.Choose2();
        Assert.Equal(1, PlayerPrefs.GetInt("CtrlType"));
        Assert.Equal(new[] { false, true, false }, choose.yess.Select(y => y.activeSelf));
    }

    [Fact]
    public void DirectionButtonsDriveTheAxis()
    {
        Scene.Fresh();
        var go = Scene.Inactive("Dir");
        var handle = go.AddComponent<MobileButtonDirHandle>();
        handle.axisName = "Dir";
        handle.addButton = Scene.Add<Button>("Add", go.transform);
        handle.subButton = Scene.Add<Button>("Sub", go.transform);
        go.SetActive(true);
        Scene.Pointer(handle.addButton, true);
        Scene.Run(0.4f);
        Assert.Equal(1, CnInputManager.GetAxis("Dir"));
        // Sub pressed while Add is still held takes over, and the axis reads -1.
        Scene.Pointer(handle.subButton, true);
        Scene.Run(0.8f);
        Assert.Equal(-1, CnInputManager.GetAxis("Dir"));
        Scene.Pointer(handle.addButton, false);
        Scene.Pointer(handle.subButton, false);
        Scene.Run(0.4f);
        Assert.Equal(0, CnInputManager.GetAxis("Dir"));
        Scene.Pointer(handle.addButton, true);
        Scene.Run(0.4f);
        // Disabling the handle sets the axis to 0 at once, with no frame run in between.
        handle.enabled = false;
        Assert.Equal(0, CnInputManager.GetAxis("Dir"));
    }

    [Fact]
    public void RadioBarsBounceUntilStopThenShrink()
    {
        Scene.Fresh();
        var radio = Scene.Add<CarInsideRadio>("Radio");
        radio.bars = new[] { (RectTransform)new GameObject("Bar", typeof(RectTransform)).transform };
        radio.StartPlay();
        Scene.Run(2);
        float height = radio.bars[0].sizeDelta.y;
        Scene.Run(0.1f);
        // After 2 s of play, the bar height still changes from one 0.1 s run to the next.
        Assert.NotEqual(height, radio.bars[0].sizeDelta.y);
        radio.StopPlay();
        Scene.Run(0.55f);
        // 0.55 s after StopPlay the bar is at height 0, and another 0.5 s shows that it stays
        // there.
        Assert.Equal(0, radio.bars[0].sizeDelta.y, 3);
        Scene.Run(0.5f);
        Assert.Equal(0, radio.bars[0].sizeDelta.y, 3);
    }

    [Fact]
    public void ColorDoorCyclesRedGreenYellow()
    {
        Scene.Fresh();
        var door = Scene.Add<MeshRenderer>("Door");
        door.gameObject.AddComponent<ColorDoor>();
        Host.Frame(Scene.Step);
        // Counted from the first Step frame, the checks fall at 0.3, 0.6, 0.899 and 1.2 s. The
        // uneven 0.299 and 0.301 frames check yellow just before 0.9 s and red at 1.2 s.
        // Multiplying by 0.5 halves each channel.
        Host.Frame(0.3f);
        Near(Color.red * 0.5f, door);
        Host.Frame(0.3f);
        Near(Color.green * 0.5f, door);
        Host.Frame(0.299f);
        Near(Color.yellow * 0.5f, door);
        Host.Frame(0.301f);
        Near(Color.red * 0.5f, door);
    }

    [Fact]
    public void FacesAwayFromTheMainCameraOnTheGround()
    {
        Scene.Fresh();
        var camera = Scene.Add<Camera>("Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(10, 5, 0);
        var face = Scene.Add<FaceToMainCamera>("Sign");
        Host.Frame(Scene.Step);
        // The camera is at x 10 and the sign at the origin. Forward points straight away from the
        // camera with no y part, despite the camera's height of 5. Vector3 == allows a tiny
        // difference.
        Assert.True(face.transform.forward == new Vector3(-1, 0, 0));
        face.direction = -1;
        Host.Frame(Scene.Step);
        Assert.True(face.transform.forward == new Vector3(1, 0, 0));
    }

    [Fact]
    public void WidgetsAreReleasedOnDestroy()
    {
        Scene.Fresh();
        var plain = Scene.Add<Widget>("Plain");
        Assert.Contains(plain, Widget.widgets);
        Widget[] own = { Scene.Add<AT>("AT"), Scene.Add<UIW>("UIW") };
        // As if registered: destroying must release them.
        Widget.widgets.AddRange(own);
        foreach (var w in own) Object.Destroy(w.gameObject);
        // Object.Destroy takes effect at the end of the frame, so one frame runs before the check.
        Host.Frame(Scene.Step);
        foreach (var w in own) Assert.DoesNotContain(w, Widget.widgets);
    }
}
