// Stand-in for the DragonBones Unity runtime: the armature's animation player.
using System;
using System.Collections.Generic;

namespace DragonBones
{
    public class ArmatureAnimation
    {
        internal readonly UnityArmatureComponent owner;
        internal readonly Armature armature = new Armature();
        private readonly Dictionary<string, ListenerDelegate<EventObject>> _listeners = new Dictionary<string, ListenerDelegate<EventObject>>();
        private int _playTimes;
        public ArmatureAnimationState lastAnimationState;
        public bool isPlaying;
        public double currentTime;

        internal ArmatureAnimation(UnityArmatureComponent owner)
        {
            this.owner = owner;
        }

        public List<string> animationNames
        {
            get { return owner.animationNames; }
        }

        public string lastAnimationName
        {
            get { return lastAnimationState == null ? null : lastAnimationState.name; }
        }

        public ArmatureAnimationState Play(string animationName, int playTimes)
        {
            return Show(animationName, 0f, playTimes, true);
        }

        public ArmatureAnimationState GotoAndPlayByTime(string animationName, float time)
        {
            return Show(animationName, time, -1, true);
        }

        public ArmatureAnimationState GotoAndStopByProgress(string animationName, float progress)
        {
            return Show(animationName, progress * owner.playLength, 0, false);
        }

        private ArmatureAnimationState Show(string animationName, float time, int playTimes, bool play)
        {
            lastAnimationState = new ArmatureAnimationState { name = animationName };
            currentTime = time;
            _playTimes = playTimes;
            isPlaying = play;
            return lastAnimationState;
        }

        internal void AdvanceTime(float deltaTime)
        {
            if (!isPlaying)
            {
                return;
            }
            currentTime += deltaTime;
            // A playTimes of zero or less never completes here, including the -1 from
            // GotoAndPlayByTime. In DragonBones, -1 uses the animation's own play count from its
            // data.
            if (_playTimes > 0 && currentTime >= _playTimes * owner.playLength)
            {
                currentTime = _playTimes * owner.playLength;
                isPlaying = false;
                ListenerDelegate<EventObject> listeners;
                // Only COMPLETE is ever dispatched here. DragonBones also sends events such as
                // START and LOOP_COMPLETE.
                _listeners.TryGetValue(EventObject.COMPLETE, out listeners);
                if (listeners != null)
                {
                    listeners(EventObject.COMPLETE, new EventObject { type = EventObject.COMPLETE, animationState = lastAnimationState });
                }
            }
        }

        internal void AddListener(string type, ListenerDelegate<EventObject> listener)
        {
            ListenerDelegate<EventObject> listeners;
            _listeners.TryGetValue(type, out listeners);
            if (listeners == null || Array.IndexOf(listeners.GetInvocationList(), listener) < 0)
            {
                _listeners[type] = listeners + listener;
            }
        }

        internal void RemoveListener(string type, ListenerDelegate<EventObject> listener)
        {
            ListenerDelegate<EventObject> listeners;
            if (_listeners.TryGetValue(type, out listeners))
            {
                _listeners[type] = listeners - listener;
            }
        }
    }
}
