// Stand-in for the DOTween tween engine: a small working replacement written from this project's callers.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            Color start = target.color;
            return Tweener.Create(target, duration, () => start = target.color, t => target.color = Lerp(start, endValue, t));
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 start = target.sizeDelta;
            return Tweener.Create(target, duration, () => start = target.sizeDelta, t => target.sizeDelta = start + (endValue - start) * t);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return Tweener.Create(target, duration, () => start = target.localScale, t => target.localScale = start + (endValue - start) * t);
        }

        /// <summary>
        /// Tweens only the alpha of the graphic's color.
        /// </summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float start = target.color.a;
            return Tweener.Create(target, duration, () => start = target.color.a, t =>
            {
                Color color = target.color;
                color.a = start + (endValue - start) * t;
                target.color = color;
            });
        }

        /// <summary>
        /// This stub takes no complete flag, unlike DOTween's DOKill, which can also jump the
        /// killed tweens to their end.
        /// </summary>
        public static int DOKill(this Component target)
        {
            return TweenRunner.Kill(target);
        }

        static Color Lerp(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }
}
