// Stand-in for the DOTween tween engine: a small working replacement written from this project's callers.
namespace DG.Tweening
{
    /// <summary>
    /// A tween of one value: begin reads the start, apply sets the value at an eased position.
    /// </summary>
    public class Tweener : Tween
    {
        System.Action begin;
        System.Action<float> apply;

        internal static Tweener Create(object target, float duration, System.Action begin, System.Action<float> apply)
        {
            Tweener tweener = new Tweener();
            tweener.target = target;
            tweener.duration = duration;
            tweener.begin = begin;
            tweener.apply = apply;
            TweenRunner.Add(tweener);
            return tweener;
        }

        protected override void Begin()
        {
            begin();
        }

        protected override void Apply(float t)
        {
            apply(t);
        }
    }
}
