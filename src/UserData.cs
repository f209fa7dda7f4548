/// <summary>
/// The player: chosen bus (a prefab name under Resources/Bus/), level, scene and money.
/// </summary>
[System.Serializable]
public class UserData
{
    public string nowcar;
    public int nowlevel;
    public int nowScene;
    public int money;
}
