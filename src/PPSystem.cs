using UnityEngine;

/// <summary>
/// Restarts left (PP), kept in PlayerPrefs "PP", 3 to begin with.
/// </summary>
public class PPSystem
{
    private static PPSystem instance;

    public static PPSystem Instance()
    {
        if (instance == null)
        {
            instance = new PPSystem();
        }
        return instance;
    }

    public int nowPP
    {
        get { return PlayerPrefs.GetInt("PP", 3); }
        set { PlayerPrefs.SetInt("PP", value); }
    }
}
