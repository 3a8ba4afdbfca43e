// Stand-in for Unity's TrackedReference: base of engine handles such as AnimationState; compares by reference.
namespace UnityEngine
{
    public class TrackedReference
    {
        protected TrackedReference() { }

        public static bool operator ==(TrackedReference x, TrackedReference y) { return ReferenceEquals(x, y); }
        public static bool operator !=(TrackedReference x, TrackedReference y) { return !ReferenceEquals(x, y); }
        public static implicit operator bool(TrackedReference exists) { return (object)exists != null; }

    }
}
