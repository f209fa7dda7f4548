// Stand-in for the DOTween tween engine: a small working replacement written from this project's callers.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Hidden object that steps every live tween each frame. A new one (with no tweens) is made when
    /// the last was destroyed.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            instance.tweens.Add(tween);
        }

        internal static int Kill(object target)
        {
            int count = 0;
            if (instance == null)
            {
                return count;
            }
            foreach (Tween tween in instance.tweens)
            {
                count += KillIn(tween, target);
            }
            return count;
        }

        static int KillIn(Tween tween, object target)
        {
            int count = 0;
            if (tween.target == target && !tween.killed)
            {
                tween.killed = true;
                count++;
            }
            Sequence sequence = tween as Sequence;
            if (sequence != null)
            {
                foreach (Tween child in sequence.children)
                {
                    count += KillIn(child, target);
                }
            }
            return count;
        }

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.killed || tween.inSequence || tween.TargetDestroyed())
                {
                    tweens.Remove(tween);
                }
                else if (tween.Step(tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime))
                {
                    tweens.Remove(tween);
                }
            }
        }
    }
}
