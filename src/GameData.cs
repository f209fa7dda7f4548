using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The contents of Resources/GameData.json: the player, the levels and the buses.
/// </summary>
[System.Serializable]
public class GameData
{
    public UserData user;
    public List<LevelData> levels;
    public List<GDECarData> cars;

    public bool TryGetCustom(string car, out GDECarData data)
    {
        data = cars.Find(c => c.Key == car);
        return data != null;
    }
}
