// Stand-in for DOTween (DG.Tweening): the DO... shortcuts on engine objects that the project calls.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static Tweener To(object target, System.Func<Vector3> get, System.Action<Vector3> set, Vector3 end, float duration)
        {
            return new Tweener(target, get, set, end, duration);
        }

        internal static Tweener To(object target, System.Func<float> get, System.Action<float> set, float end, float duration)
        {
            return new Tweener(target, () => new Vector3(get(), 0, 0), v => set(v.x), new Vector3(end, 0, 0), duration);
        }

        internal static Tweener Fade(object target, System.Func<Color> get, System.Action<Color> set, float end, float duration)
        {
            return To(target, () => get().a, a =>
            {
                Color c = get();
                c.a = a;
                set(c);
            }, end, duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// randomness is never read, and every axis gets the same regular sine offset. DOTween's
        /// shake instead varies randomly per axis.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            int n = Mathf.Max(1, Mathf.RoundToInt(vibrato * duration));
            return new Tweener(target, () => target.localScale, v => target.localScale = v, Vector3.zero, duration,
                f => Vector3.one * (strength * (fadeOut ? 1 - f : 1) * Mathf.Sin(f * n * Mathf.PI)));
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            int n = Mathf.Max(1, Mathf.RoundToInt(vibrato * duration));
            return new Tweener(target, () => target.localScale, v => target.localScale = v, Vector3.zero, duration, f =>
            {
                float s = (1 - f) * Mathf.Sin(f * n * Mathf.PI);
                return punch * (s < 0 ? s * elasticity : s);
            });
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return To(target, () => target.orthographicSize, s => target.orthographicSize = s, endValue, duration);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return To(target, () => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration);
        }
    }
}
