namespace JointItems
{
    /// <summary>
    /// One step of a JointItemSequenceAction: move item to value.
    /// </summary>
    [System.Serializable]
    public class JointItemAction
    {
        public JointItem item;
        public float value;
    }
}
