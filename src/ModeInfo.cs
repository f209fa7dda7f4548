using UnityEngine;

/// <summary>
/// Free mode: whether it is on (PlayerPrefs "FreeMode") and whether the player has unlocked it.
/// </summary>
public class ModeInfo
{
    private static ModeInfo instance;

    public int unlockLevel = 2;
    public string HaveEnteredFreeMode = "HaveEnteredFreeMode";

    public static ModeInfo GetSington()
    {
        if (instance == null)
        {
            instance = new ModeInfo();
        }
        return instance;
    }

    public bool IsInFreeMode()
    {
        return PlayerPrefs.GetInt("FreeMode") == 1;
    }

    /// <summary>
    /// True once level unlockLevel is unlocked.
    /// </summary>
    public bool UnlockFreeMode()
    {
        LevelData level = Main.Sington().GetNowLevelData(unlockLevel);
        return level != null && level.isunlcok;
    }
}
