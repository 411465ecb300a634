// Stand-in for the Unity engine's physics components; the step itself is in Engine.cs.
namespace UnityEngine
{
    /// <summary>A box of the given size centred on its object.</summary>
    public class Collider : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;
        [field: SerializeField] public bool isTrigger { get; set; }
        [field: SerializeField] public Vector3 size { get; set; } = Vector3.one;
    }

    public class Collision
    {
        public Collider collider;
    }

    public enum ForceMode
    {
        VelocityChange = 2,
    }

    [System.Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionY = 4,
        FreezePosition = 14,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public bool freezeRotation { get; set; }

        public Vector3 position { get => transform.position; set => transform.position = value; }

        internal bool Frozen(int axis) => ((int)constraints & (2 << axis)) != 0;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;

        /// <summary>
        /// The move takes effect at once in this stub, while Unity applies MovePosition during the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 p) => position = p;
    }
}
