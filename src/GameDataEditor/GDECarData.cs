namespace GameDataEditor
{
    /// <summary>
    /// One bus's custom parts and upgrade level (5 is full).
    /// </summary>
    [System.Serializable]
    public class GDECarData
    {
        public string Key;
        public GDEItemData nowpaint;
        public GDEItemData nowwheel;
        public int nowLevel;
    }
}
