// Stand-in for DOTween (DG.Tweening): the tween settings and control methods the project calls.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active)
                return;
            t.active = false;
            if (complete)
            {
                t.Apply(1);
                t.onComplete?.Invoke();
            }
        }
    }
}
