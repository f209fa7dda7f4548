// Stand-in for the DOTween tween engine: a small working replacement written from this project's callers.
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>
    /// Appended tweens run one after another; the sequence's own loops and ease apply to the whole.
    /// </summary>
    public class Sequence : Tween
    {
        internal readonly List<Tween> children = new List<Tween>();

        public Sequence Append(Tween tween)
        {
            tween.inSequence = true;
            children.Add(tween);
            duration += tween.FullDuration;
            return this;
        }

        protected override void Apply(float t)
        {
            // Every child that has begun is set in order, so the one under way is written last.
            float time = t * duration;
            float childStart = 0;
            foreach (Tween child in children)
            {
                if (time < childStart)
                {
                    break;
                }
                if (!child.killed && !child.TargetDestroyed())
                {
                    child.Goto(System.Math.Min(time - childStart, child.FullDuration));
                }
                childStart += child.FullDuration;
            }
        }
    }
}
