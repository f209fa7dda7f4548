using UnityEngine;

namespace JointItems
{
    /// <summary>
    /// Shows its value as an angle in degrees about axis.
    /// </summary>
    public class RotateLocalItem : JointItem
    {
        public Vector3 axis = Vector3.up;

        protected override void ShowValue()
        {
            transform.localRotation = startRotation * Quaternion.Euler(axis * currentValue);
        }
    }
}
