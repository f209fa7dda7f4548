/*
 * Runs the level without an engine: it registers the placeholder content, loads "Level" and
 * advances time in 0.05 s frames through Host. The bus is moved by hand along +z, a step of
 * velocity times Time.deltaTime per frame, and when its front nears each park trigger that trigger
 * gets an OnTriggerEnter with the bus collider. After the bus reaches ParkSpot and stops, frames
 * keep running until the win screen has finished opening, and then the stars, bonuses, money and
 * the unlock of level 2 are printed. During every frame, HUD texts that changed are written to the
 * console.
 */
using System;
using UnityEngine;

/// <summary>
/// Stands in for the engine: loads the level scene, runs frames, drives the bus to the park spot by
/// moving it and sending the trigger contacts, and prints what the level shows.
/// </summary>
public static class Program
{
    /// <summary>
    /// 0.05 s per frame, so 20 frames per simulated second.
    /// </summary>
    const float Step = 0.05f;
    /// <summary>
    /// The last text seen in each HUD field, so each change prints once.
    /// </summary>
    static string lastClock, lastInfo, lastMission;

    public static void Main()
    {
        LevelScene.Register();
        Application.LoadLevel("Level");
        // One frame runs before CarParkGameRule.single is read.
        Host.Frame(Step);
        CarParkGameRule rule = CarParkGameRule.single;
        Run(0.1f);
        LevelData level = rule.ingameMission.levelData;
        Console.WriteLine("Level " + rule.level + " from Resources/GameData: " + level.Time + " s, bus " + global::Main.Sington().GetUserData().nowcar);
        Console.WriteLine("Missions: " + string.Join(" | ", level.missionText));

        Transform bus = rule.userCar.transform;
        Rigidbody body = bus.GetComponent<Rigidbody>();
        Collider busCollider = bus.GetComponent<Collider>();
        // Velocity sets only the step size; position is moved directly.
        body.velocity = new Vector3(0, 0, 10);
        foreach (string trigger in new[] { "Back", "Front" })
        {
            Transform spot = GameObject.Find("ParkArea").transform.FindChild(trigger);
            // Treats the bus's front as 6 units ahead of its origin; Back at z 147 is reached once
            // the bus's z is 141 or more.
            while (bus.position.z + 6 < spot.position.z)
            {
                bus.position += body.velocity * Time.deltaTime;
                Run(Step);
            }
            spot.SendMessage("OnTriggerEnter", busCollider);
        }
        // After both triggers it keeps driving to z 150, then zeroes velocity.
        while (bus.position.z < LevelScene.ParkSpot.z)
        {
            bus.position += body.velocity * Time.deltaTime;
            Run(Step);
        }
        body.velocity = Vector3.zero;
        Console.WriteLine("Parked at " + bus.position);
        // Waits until the win panel is on and its "winOverButton" has scaled up to at least 1 in
        // x.
        while (!rule.uiCtrl.win.activeSelf || rule.uiCtrl.win.transform.FindChild("winOverButton").localScale.x < 1)
        {
            Run(Step);
        }

        CarParkUICtrl ui = rule.uiCtrl;
        Console.WriteLine("Win screen: stars " + Stars(rule.ingameMission) + ", bonuses " + ui.Bonue1.text + " " + ui.Bonus2.text + " " + ui.Bonus3.text + ", total " + ui.totalBonus.text);
        Console.WriteLine("Money " + global::Main.Sington().GetUserData().money + ", level 2 unlocked: " + global::Main.Sington().GetNowLevelData(2).isunlcok);
    }

    static string Stars(InGameMission mission)
    {
        return (mission.star1 ? "*" : "-") + (mission.star2 ? "*" : "-") + (mission.star3 ? "*" : "-");
    }

    // Runs frames for the given time and prints what changed on the HUD.
    static void Run(float seconds)
    {
        // The 0.001 margin absorbs float drift: Run(0.1f) runs two frames, and Run(Step) runs one.
        for (float t = 0; t < seconds - 0.001f; t += Step)
        {
            Host.Frame(Step);
            CarParkUICtrl ui = CarParkGameRule.single.uiCtrl;
            Show("Clock ", ui.gameTimeText.text, ref lastClock);
            Show("Info: ", ui.infoText.text, ref lastInfo);
            Show("", ui.missionInfoUI.info.text, ref lastMission);
        }
    }

    static void Show(string label, string text, ref string last)
    {
        // Empty text is not printed but still becomes last, so a message that clears and then
        // returns prints again.
        if (text != last && text != "")
        {
            Console.WriteLine(label + text);
        }
        last = text;
    }
}
