/*
 * Plays whole levels of the parking game against the stub frame loop. Each test gets a level from
 * Scene.Level, or loads the Level scene, then drives it through the rule's menu methods, simulated
 * trigger contacts and simulated time. It checks UI text, TimeManager.scale, saved user data and
 * the loaded scene name. Run durations sit just past the delays being tested, such as 2.1 s for
 * the win screen and 2.05 s plus 2.5 s for the hop through the loading scene. The level rule is
 * looked up again through CarParkGameRule.single after every reload.
 */
using System;
using System.Reflection;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests
{
    /// <summary>
    /// Read through the Main singleton on every access, so checks see the data as saved after each
    /// action.
    /// </summary>
    static UserData User => Main.Sington().GetUserData();

    /// <summary>
    /// Fails with the actual vector in the message when it is 0.01 or more away from the expected
    /// one.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, actual.ToString());

    // Drives the bus into both park triggers; the park node completes and the win screen opens 2 s later.
    static void Park(CarParkGameRule rule)
    {
        // FindObjectsOfType returns triggers on active objects only, so each enabled park trigger
        // receives the bus.
        foreach (var trigger in Object.FindObjectsOfType<ParkTriger>()) Scene.Enter(trigger, rule.userCar);
        Scene.Run(2.1f);
    }

    // Runs a menu action on a fresh level and returns the scene that the loading screen goes on to.
    static string Via(int level, Action<CarParkGameRule> action)
    {
        action(Scene.Level(level));
        // 2.05 s reaches the loading scene, and 2.5 s more lets it load the target scene.
        Scene.Run(2.05f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Scene.Run(2.5f);
        return Application.loadedLevelName;
    }

    [Fact]
    public void LevelStartLoadsLevelAndBusAndAimsAtTheMissionPoint()
    {
        Scene.Fresh();
        Application.LoadLevel("Level");
        // At 0.1 s no playlist is playing yet. By 0.3 s the InGame playlist has started.
        Scene.Run(0.1f);
        Assert.Null(MasterAudio.PlayingPlaylist);
        Scene.Run(0.2f);
        var rule = CarParkGameRule.single;
        Assert.NotNull(GameObject.Find("Level1"));
        Assert.Equal("Bus1", rule.userCar.name);
        Assert.Same(rule.userCar.transform, rule.followCamera.target);
        Assert.Same(GameObject.Find("Spot").transform, rule.arrow.lookTarget);
        // Green marks the arrow pointing at the main spot; red is used for the other point, as
        // ArrowTurnsToTheOtherPointThenBackToMain shows.
        Assert.True(rule.arrow.GetComponent<Renderer>().material.color == Color.green);
        Assert.True(rule.uiCtrl.cameraButtons[3].select.activeSelf);
        Assert.Equal("CarBack", rule.followCamera.nowFollowData.name);
        Assert.Equal("InGame", MasterAudio.PlayingPlaylist);
    }

    [Fact]
    public void FreeModeLoadsLevel100AndCountsUp()
    {
        var rule = Scene.Level(1, true);
        Assert.NotNull(GameObject.Find("Level100"));
        Assert.Null(GameObject.Find("Level1"));
        Assert.True(rule.oilButton.activeSelf);
        Assert.False(rule.treeStars.activeSelf);
        Scene.Run(1);
        // Free mode counts up. One more second after Scene.Level returns reads 00:02, so one
        // second has already passed by then, as in the countdown test.
        Assert.Equal("00:02", rule.uiCtrl.gameTimeText.text);
    }

    [Fact]
    public void ClockCountsDownWithFrames()
    {
        var rule = Scene.Level();
        Assert.Equal("01:59", rule.uiCtrl.gameTimeText.text);
        Scene.Run(1);
        Assert.Equal("01:58", rule.uiCtrl.gameTimeText.text);
        // From 01:59, 1 s gives 01:58, and 60 s more gives 00:58. Only whole seconds are shown.
        Scene.Run(60);
        Assert.Equal("00:58", rule.uiCtrl.gameTimeText.text);
    }

    [Fact]
    public void TimeOutYesAddsTimeAndNoFails()
    {
        var rule = Scene.Level();
        var dialog = InfoWindowsCtrl.single;
        // 0.01 s left runs out within the next frames and pauses the game behind the dialog.
        rule.time = 0.01f;
        Scene.Run(0.1f);
        Assert.True(dialog.window.activeSelf);
        Assert.Contains("continue", dialog.info.text);
        Assert.Equal(0, TimeManager.scale);
        dialog.OnYes();
        Assert.False(dialog.window.activeSelf);
        Assert.Equal(1, TimeManager.scale);
        Scene.Run(0.1f);
        // Yes restores the clock to 01:59 rather than resuming from zero.
        Assert.Equal("01:59", rule.uiCtrl.gameTimeText.text);

        rule.time = 0.01f;
        Scene.Run(0.1f);
        Assert.True(dialog.window.activeSelf);
        // No shows "Time Out!" at once. The fail panel follows about a second later, with time
        // stopped.
        dialog.OnNo();
        Assert.Equal("Time Out!", rule.uiCtrl.infoText.text);
        Assert.False(rule.uiCtrl.fail.activeSelf);
        Scene.Run(1.1f);
        Assert.True(rule.uiCtrl.fail.activeSelf);
        Assert.Equal(0, TimeManager.scale);
    }

    [Fact]
    public void LeavingTheGroundsShowsAccidentThenFails()
    {
        var rule = Scene.Level();
        // Touching the outside trigger shows "Accident!" and detaches the camera from the bus
        // within 1.1 s. The fail panel opens about 2 s after that.
        Scene.Enter(Object.FindObjectOfType<OutSideTriger>(), rule.userCar);
        Scene.Run(1.1f);
        Assert.Equal("Accident!", rule.uiCtrl.infoText.text);
        Assert.NotSame(rule.userCar.transform, rule.followCamera.target);
        Assert.False(rule.uiCtrl.fail.activeSelf);
        Scene.Run(2);
        Assert.True(rule.uiCtrl.fail.activeSelf);
        Assert.Equal("Accident!", rule.uiCtrl.failInfoText.text);
    }

    [Fact]
    public void WinPaysBonusesAndMoneyOnlyForNewStars()
    {
        var rule = Scene.Level();
        Park(rule);
        var ui = rule.uiCtrl;
        var button = ui.win.transform.FindChild("winOverButton");
        Assert.True(ui.win.activeSelf);
        // The win button starts at scale 0 and reaches 1 within 3 s.
        Assert.Equal(0, button.localScale.x);
        // Stars 1 (parked) and 3 (no hit): first-time and repeat bonus each, and 2 new stars × 100.
        Assert.Equal(new[] { "+120", "+0", "+120", "240" }, new[] { ui.Bonue1.text, ui.Bonus2.text, ui.Bonus3.text, ui.totalBonus.text });
        // 240 in bonuses plus 2 × 100 for new stars gives 440. The repeat below adds 160 plus 100
        // for its one new star.
        Assert.Equal(440, User.money);
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
        Scene.Run(3);
        Assert.Equal(1, button.localScale.x);

        // Again with star 2 as well: repeat bonuses, star 2's first-time bonus and one new star.
        rule.OnReset();
        // The reset passes through loading, and 4.5 s brings the level back with a new rule
        // instance.
        Scene.Run(4.5f);
        rule = CarParkGameRule.single;
        // Marks in-game mission 2 done, earning star 2 on this run.
        rule.CompleteInGameMission(2);
        Park(rule);
        ui = rule.uiCtrl;
        Assert.Equal(new[] { "+20", "+120", "+20", "160" }, new[] { ui.Bonue1.text, ui.Bonus2.text, ui.Bonus3.text, ui.totalBonus.text });
        Assert.Equal(440 + 160 + 100, User.money);

        rule = Scene.Level(3);
        Park(rule);
        Assert.True(rule.uiCtrl.win.activeSelf);
    }

    [Fact]
    public void PauseFreezesTimeAndDpadUntilResumed()
    {
        var rule = Scene.Level();
        var dpad = Scene.Add<DpadInputHelper>("Dpad");
        var clock = rule.uiCtrl.gameTimeText;
        rule.ShowPause();
        Assert.Equal(0, TimeManager.scale);
        // Pausing stops time and disables the dpad helper. The clock then holds at 01:59 through a
        // second of frames.
        Assert.False(dpad.enabled);
        Assert.True(rule.uiCtrl.pause.activeSelf);
        Scene.Run(1);
        Assert.Equal("01:59", clock.text);
        rule.HidePause();
        Assert.Equal(1, TimeManager.scale);
        Assert.True(dpad.enabled);
        // HidePause restores time at once, but the pause panel takes up to 1.1 s to close.
        Scene.Run(1.1f);
        Assert.False(rule.uiCtrl.pause.activeSelf);
        Assert.Equal("01:58", clock.text);
        // Show, hide and show in quick succession must end paused, with the panel open after 1.1
        // s.
        rule.ShowPause();
        rule.HidePause();
        rule.ShowPause();
        Scene.Run(1.1f);
        Assert.True(rule.uiCtrl.pause.activeSelf);
        rule.HidePause();
        Scene.Run(1.1f);

        // With the car not under control, ShowPause does nothing: time keeps running and the panel
        // stays hidden.
        rule.userCar.canControl = false;
        rule.ShowPause();
        Assert.Equal(1, TimeManager.scale);
        Assert.False(rule.uiCtrl.pause.activeSelf);
    }

    [Fact]
    public void MenuLevelSelectAndRestartGoThroughLoading()
    {
        Assert.Equal("Cover", Via(1, r => r.OnMenu()));
        Assert.Equal("Garage", Via(1, r => r.OnLevelSelect()));
        Assert.Equal("Level", Via(1, r => r.OnReset()));

        // Each restart spends one of three; with none left the top-up canvas opens, and no top-up
        // succeeds here.
        var rule = Scene.Level();
        // The restart allowance starts this loop at 3. Each reset spends one, and 4.6 s brings the
        // reloaded level back.
        foreach (int left in new[] { 2, 1, 0 })
        {
            rule.OnReset();
            Assert.Equal(left, PPSystem.Instance().nowPP);
            Scene.Run(4.6f);
            rule = CarParkGameRule.single;
        }
        // A fourth reset with none left opens the top-up canvas instead of reloading.
        rule.OnReset();
        var canvas = Object.FindObjectOfType<PPAdderCanvas>();
        // The ad top-up does not succeed here: after 3 s the level is still loaded, the canvas is
        // still there and the allowance is still 0.
        canvas.OnWatchAd();
        Scene.Run(3);
        Assert.Equal("Level", Application.loadedLevelName);
        Assert.NotNull(Object.FindObjectOfType<PPAdderCanvas>());
        Assert.Equal(0, PPSystem.Instance().nowPP);

        // A top-up that succeeds adds one, which the restart then spends.
        typeof(PPAdderCanvas).GetMethod("AddSucceed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(canvas, null);
        Scene.Run(2.1f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal(0, PPSystem.Instance().nowPP);
    }

    [Fact]
    public void NextLevelMovesOnInTheSceneElseToGarageOrCover()
    {
        // Finishing level 1 goes to Garage and advances the saved current level to 2.
        Assert.Equal("Garage", Via(1, r => r.OnNextLevel()));
        Assert.Equal(2, User.nowlevel);
        // Level 3 belongs to another scene.
        Assert.Equal("Garage", Via(2, r => r.OnNextLevel()));
        // From level 2 the saved level stays at 2 rather than moving to 3.
        Assert.Equal(2, User.nowlevel);
        Assert.Equal("Cover", Via(3, r => r.OnNextLevel()));
    }

    [Fact]
    public void RadioStepsThroughStationsThenOffAndOnAgain()
    {
        var rule = Scene.Level();
        // Stations run 2, then 3. The next step turns the radio off, returning "" and stopping the
        // playlist. The one after returns to station 1 on the InGame playlist.
        Assert.Equal("Radio 2", rule.PlayNextMuisc());
        Assert.Equal("Radio 3", rule.PlayNextMuisc());
        Assert.Equal("Evening", MasterAudio.PlayingClip);
        Assert.Equal("", rule.PlayNextMuisc());
        Assert.Null(MasterAudio.PlayingPlaylist);
        Assert.Equal("Radio 1", rule.PlayNextMuisc());
        Assert.Equal("InGame", MasterAudio.PlayingPlaylist);
        Assert.Equal("Morning", MasterAudio.PlayingClip);
        // Pressing A for one frame moves to the next track.
        Host.Press(KeyCode.A);
        Scene.Run(Scene.Step);
        Assert.Equal("Highway", MasterAudio.PlayingClip);
    }

    [Fact]
    public void CarResetPutsBusAndCabBackAtTheSavedPose()
    {
        var rule = Scene.Level();
        var bus = rule.userCar.transform;
        bus.position = new Vector3(5, 0, 20);
        bus.eulerAngles = new Vector3(0, 90, 0);
        Scene.Run(0.1f);
        var cab = Scene.Add<Rigidbody>("Cab").transform;
        bus.GetComponent<PartyBus>().nowConnetBody = cab.gameObject;
        // The pose is saved when ResetCarPosition is called. Moving the bus afterwards does not
        // change where it is put back.
        rule.ResetCarPosition();
        // Still rolling under the fade, which the saved pose ignores.
        bus.position = new Vector3(40, 0, 90);
        Scene.Run(1);
        // The bus returns 3 above its saved spot. Facing +x at yaw 90, it puts the cab 6 behind: x
        // = 5 − 6 = −1, at the same height and with the same yaw.
        Near(new Vector3(5, 3, 20), bus.position);
        Near(new Vector3(-1, 3, 20), cab.position);
        Assert.Equal(90, cab.eulerAngles.y, 2);
        // The reset also leaves the bus Rigidbody non-kinematic and removes the NPC car.
        Assert.False(bus.GetComponent<Rigidbody>().isKinematic);
        Assert.Null(GameObject.Find("NpcCar"));
    }

    [Fact]
    public void TubeModeHidesRainOnlyInRainyWeather()
    {
        var rule = Scene.Level();
        var rain = rule.sceneChanger.rain;
        // Closing tube mode in the default weather leaves the rain hidden.
        rule.CloseTubeMode();
        Assert.False(rain.activeSelf);
        // Weather 3 is the rainy one here: opening tube mode hides the rain and closing it shows
        // the rain again.
        rule.sceneChanger.nowWeaher = 3;
        rule.OpenTubeMode();
        Assert.False(rain.activeSelf);
        rule.CloseTubeMode();
        Assert.True(rain.activeSelf);
    }

    [Fact]
    public void ArrowTurnsToTheOtherPointThenBackToMain()
    {
        var rule = Scene.Level();
        var arrow = rule.arrow;
        var stop = GameObject.Find("BusStop");
        Scene.Run(0.5f);
        // The arrow turns red at once but keeps pointing at the spot for about a second. It then
        // points at the bus stop, along the normalised (30,0,60).
        rule.ChangeToLookOther();
        Assert.True(arrow.GetComponent<Renderer>().material.color == Color.red);
        Assert.Equal("Spot", arrow.lookTarget.name);
        Scene.Run(1);
        Assert.Same(stop.transform, arrow.lookTarget);
        Near(new Vector3(30, 0, 60).normalized, arrow.transform.forward);

        // Hiding the bus stop sends the arrow back: green within a second, and pointing at the
        // spot a second later.
        stop.SetActive(false);
        Scene.Run(1);
        Assert.True(arrow.GetComponent<Renderer>().material.color == Color.green);
        Scene.Run(1);
        Assert.Equal("Spot", arrow.lookTarget.name);
    }
}
