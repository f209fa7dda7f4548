using UnityEngine;

/// <summary>
/// The game's time scale; 0 pauses everything that runs on scaled time.
/// </summary>
public static class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
