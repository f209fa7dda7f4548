// Stand-in for the DOTween tween engine: a small working replacement written from this project's callers.
namespace DG.Tweening
{
    public static class DOVirtual
    {
        /// <summary>
        /// Calls back after delay seconds, of unscaled time unless ignoreTimeScale is false.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return Tweener.Create(null, delay, () => { }, t => { }).SetUpdate(ignoreTimeScale).OnComplete(callback);
        }
    }
}
