// Stand-in for the DragonBones Unity runtime: the armature component (no rendering).
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public class UnityArmatureComponent : MonoBehaviour
    {
        /// <summary>
        /// Every animation plays for this one length, whereas DragonBones takes each animation's
        /// duration from its data.
        /// </summary>
        public float playLength = 1f;
        public List<string> animationNames = new List<string>();
        public int sortingOrder;
        private ArmatureAnimation _animation;

        public ArmatureAnimation animation
        {
            get { return _animation ?? (_animation = new ArmatureAnimation(this)); }
        }

        public Armature armature
        {
            get { return animation.armature; }
        }

        public void AddDBEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            animation.AddListener(type, listener);
        }

        public void RemoveDBEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            animation.RemoveListener(type, listener);
        }

        private void LateUpdate()
        {
            animation.AdvanceTime(Time.deltaTime);
        }
    }
}
