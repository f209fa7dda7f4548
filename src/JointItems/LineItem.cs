using UnityEngine;

namespace JointItems
{
    /// <summary>
    /// A telescoping section: shows its value as a stretch of the scale along axis.
    /// </summary>
    public class LineItem : JointItem
    {
        public Vector3 axis = Vector3.forward;

        protected override void ShowValue()
        {
            transform.localScale = startScale + axis * currentValue;
        }
    }
}
