// Stand-in for the DOTween tween engine: a small working replacement written from this project's callers.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// A position 0..1 over duration, eased and looped, handed to Apply. Start values are read by
    /// Begin when the tween first runs.
    /// </summary>
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.Linear;
        internal bool unscaled;
        internal TweenCallback onComplete;
        internal bool killed;
        internal bool inSequence;
        float elapsed;
        bool started;

        public void Kill()
        {
            killed = true;
        }

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        protected virtual void Begin()
        {
        }

        protected abstract void Apply(float t);

        /// <summary>
        /// Advances by dt and returns true once the tween has ended (its OnComplete then has run).
        /// </summary>
        internal bool Step(float dt)
        {
            elapsed += dt;
            Goto(elapsed);
            if (elapsed < FullDuration)
            {
                return false;
            }
            if (onComplete != null)
            {
                onComplete();
            }
            return true;
        }

        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            int loop = 0;
            float p = 1;
            if (duration > 0)
            {
                loop = Mathf.FloorToInt(time / duration);
                p = time / duration - loop;
                if (loops >= 0 && loop >= loops)
                {
                    loop = loops - 1;
                    p = 1;
                }
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                p = 1 - p;
            }
            Apply(Evaluate(p));
        }

        float Evaluate(float p)
        {
            switch (ease)
            {
                case Ease.InOutSine:
                    return -(Mathf.Cos(Mathf.PI * p) - 1) / 2;
                default:
                    return p;
            }
        }

        internal bool TargetDestroyed()
        {
            Object unityTarget = target as Object;
            return target != null && unityTarget == null;
        }
    }
}
