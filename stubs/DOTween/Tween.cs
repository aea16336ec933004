// Stand-in for DOTween (DG.Tweening): tween types, their stepping and the hidden manager that runs them.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these two eases exist here, while DOTween has many more.
    /// </summary>
    public enum Ease { Linear, OutBack }

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal object target;
        internal float duration;
        /// <summary>
        /// Tweens here default to Linear, whereas DOTween's default ease is OutQuad.
        /// </summary>
        internal Ease ease = Ease.Linear;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool active = true;
        private double _elapsed;

        internal abstract void Apply(float f);

        internal float Evaluate(float f)
        {
            if (ease == Ease.OutBack)
            {
                f -= 1;
                return f * f * (2.70158f * f + 1.70158f) + 1;
            }
            return f;
        }

        internal void Step(float dt)
        {
            if (target is Object o && o == null)
            {
                active = false;
                return;
            }
            _elapsed += dt;
            bool done = loops >= 0 && _elapsed >= duration * loops;
            float p = (float)(_elapsed / duration);
            int i = done ? loops - 1 : Mathf.FloorToInt(p);
            float f = done ? 1 : p - i;
            if (loopType == LoopType.Yoyo && i % 2 == 1)
                f = 1 - f;
            Apply(f);
            if (done)
            {
                active = false;
                onComplete?.Invoke();
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly System.Func<Vector3> _getter;
        private readonly System.Action<Vector3> _setter;
        private readonly Vector3 _end;
        private readonly System.Func<float, Vector3> _offset;
        private Vector3 _start;
        private bool _started;

        internal Tweener(object target, System.Func<Vector3> getter, System.Action<Vector3> setter, Vector3 end,
            float duration, System.Func<float, Vector3> offset = null)
        {
            this.target = target;
            this.duration = duration;
            _getter = getter;
            _setter = setter;
            _end = end;
            _offset = offset;
            DOTweenComponent.Add(this);
        }

        internal override void Apply(float f)
        {
            if (!_started)
            {
                _start = _getter();
                _started = true;
            }
            if (_offset != null)
                _setter(f < 1 ? _start + _offset(f) : _start);
            else
                _setter(_start + (_end - _start) * Evaluate(f));
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent _instance;
        private static readonly List<Tween> _tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                _instance = go.AddComponent<DOTweenComponent>();
            }
            _tweens.Add(t);
        }

        /// <summary>
        /// Tweens advance in LateUpdate here, whereas DOTween's default update type runs them in
        /// Update.
        /// </summary>
        private void LateUpdate()
        {
            foreach (Tween t in _tweens.ToArray())
                if (t.active)
                    t.Step(Time.deltaTime);
            _tweens.RemoveAll(t => !t.active);
        }
    }
}
