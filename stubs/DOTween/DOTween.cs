// Stand-in for the DOTween tween engine: a small working replacement written from this project's callers.
namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            TweenRunner.Add(sequence);
            return sequence;
        }
    }
}
