// Stand-in for the DOTween tween engine: a small working replacement written from this project's callers.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InOutSine
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }
}
