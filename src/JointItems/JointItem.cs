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
        /// Direction 0 stops where the joint is; otherwise it heads for target within limit.
        /// </summary>
        public void SetActionDirection(int direction, float target)
        {
            targetValue = direction == 0 ? currentValue : Mathf.Clamp(target, limit.x, limit.y);
        }

        public float GetCurrentValue()
        {
            return currentValue;
        }

        protected abstract void ShowValue();
    }
}
