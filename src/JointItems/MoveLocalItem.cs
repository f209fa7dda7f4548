/*
 * Moves its transform along axis from its starting local position by the current value;
 * SetTargetValue sets a clamped target, either to reach over time or at once.
 */
using UnityEngine;

namespace JointItems
{
    /// <summary>
    /// Shows its value as an offset along axis.
    /// </summary>
    public class MoveLocalItem : JointItem
    {
        public Vector3 axis = Vector3.down;

        public void SetTargetValue(float value, bool atOnce = false)
        {
            targetValue = Mathf.Clamp(value, limit.x, limit.y);
            // Marks the target as set by value, so a later SetActionDirection(0) leaves it in
            // force.
            movingByDirection = false;
            if (atOnce)
            {
                currentValue = targetValue;
                ShowValue();
            }
        }

        protected override void ShowValue()
        {
            // With the default axis, a value of 2 puts the object 2 units below its start.
            transform.localPosition = startPosition + axis * currentValue;
        }
    }
}
