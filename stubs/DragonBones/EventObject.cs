// Stand-in for the DragonBones Unity runtime: event object, animation state and armature.
namespace DragonBones
{
    public class EventObject
    {
        public const string COMPLETE = "complete";
        public string type;
        public ArmatureAnimationState animationState;
    }

    public class ArmatureAnimationState
    {
        public string name;
    }

    public class Armature
    {
        public bool flipX;
    }
}
