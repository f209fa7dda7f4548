namespace GameDataEditor
{
    /// <summary>
    /// A part chosen for a bus, such as "Paint2" or "Wheel1".
    /// </summary>
    [System.Serializable]
    public class GDEItemData
    {
        public string Key;
    }
}
