using UnityEngine;

namespace JointItems
{
    /// <summary>
    /// A joint whose value moves toward its target at actionSpeed per second, within limit, and is
    /// shown on the transform relative to its starting local pose.
    /// </summary>
    public abstract class JointItem : MonoBehaviour
    {
        public float actionSpeed;
        public Vector2 limit = new Vector2(float.MinValue, float.MaxValue);
        public float currentValue;
        public float targetValue;

        protected bool movingByDirection;

        protected Vector3 startPosition;
        protected Quaternion startRotation;
        protected Vector3 startScale;

        void Awake()
        {
            startPosition = transform.localPosition;
            startRotation = transform.localRotation;
            startScale = transform.localScale;
        }

        void Update()
        {
            currentValue = Mathf.MoveTowards(currentValue, targetValue, actionSpeed * Time.deltaTime);
            ShowValue();
        }

        public bool InActionState()
        {
            return currentValue != targetValue;
        }

        /// <summary>
        /// Direction 0 stops a joint that moves by a direction where it is, and leaves a target set
        /// by value in force; otherwise it heads for target within limit.
        /// </summary>
        public void SetActionDirection(int direction, float target)
        {
            if (direction != 0)
            {
                targetValue = Mathf.Clamp(target, limit.x, limit.y);
            }
            else if (movingByDirection)
            {
                targetValue = currentValue;
            }
            movingByDirection = direction != 0;
        }

        public float GetCurrentValue()
        {
            return currentValue;
        }

        protected abstract void ShowValue();
    }
}
