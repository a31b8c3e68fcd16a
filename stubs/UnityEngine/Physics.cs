// Stand-in for the Unity engine's physics: Rigidbody, box colliders and Collision. The Engine
// moves each non-kinematic body by its velocity and reports overlaps as triggers or collisions.
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public bool freezeRotation;
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;

        internal abstract Vector3 Min { get; }
        internal abstract Vector3 Max { get; }

        public Vector3 ClosestPoint(Vector3 position)
        {
            return new Vector3(Mathf.Clamp(position.x, Min.x, Max.x), Mathf.Clamp(position.y, Min.y, Max.y), Mathf.Clamp(position.z, Min.z, Max.z));
        }
    }

    // Axis-aligned at the transform's position.
    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 Min
        {
            get { return transform.position + center - size * 0.5f; }
        }

        internal override Vector3 Max
        {
            get { return transform.position + center + size * 0.5f; }
        }
    }

    public sealed class Collision
    {
        public Vector3 relativeVelocity { get; private set; }

        internal Collision(Vector3 relative)
        {
            relativeVelocity = relative;
        }
    }
}
