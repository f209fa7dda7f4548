/// <summary>
/// One level: its time limit, its three missions with their bonuses, and the player's progress.
/// </summary>
[System.Serializable]
public class LevelData
{
    public int level;
    public float Time;
    public string[] missionText;
    public int mission1bouns;
    public int mission2bouns;
    public int mission3bouns;
    public int mission1exBouns;
    public int mission2exBouns;
    public int mission3exBouns;
    public bool mission1complete;
    public bool mission2complete;
    public bool mission3complete;
    public int nowStars;
    // Paid per star above nowStars.
    public int money;
    public bool isunlcok;
    public int belongscene;
}
