using UnityEngine;

/// <summary>
/// The game's data store: levels, buses and the player, loaded once from Resources/GameData.
/// </summary>
public class Main
{
    private static Main instance;
    private GameData data;

    public static Main Sington()
    {
        if (instance == null)
        {
            instance = new Main();
            instance.data = JsonUtility.FromJson<GameData>(Resources.Load<TextAsset>("GameData").text);
        }
        return instance;
    }

    public UserData GetUserData()
    {
        return data.user;
    }

    /// <summary>
    /// Null when no level has that id.
    /// </summary>
    public LevelData GetNowLevelData(int level)
    {
        return data.levels.Find(l => l.level == level);
    }

    public GameData GetGameDate()
    {
        return data;
    }
}
