// Stand-in for the engine's Collision and ContactPoint (UnityEngine): what one side of a contact learns about
// the other (its collider, object and the relative velocity) and the contact's normal.
namespace UnityEngine
{
    public class Collision
    {
        readonly Collider other;
        readonly Vector3 velocity;
        readonly ContactPoint[] contactPoints;

        internal Collision(Collider other, Vector3 relativeVelocity, ContactPoint contact)
        {
            this.other = other;
            velocity = relativeVelocity;
            contactPoints = new[] { contact };
        }

        public Collider collider
        {
            get { return other; }
        }

        public Transform transform
        {
            get { return other.BodyTransform; }
        }

        public GameObject gameObject
        {
            get { return transform.gameObject; }
        }

        // The other body's velocity as seen from this one.
        public Vector3 relativeVelocity
        {
            get { return velocity; }
        }

        public ContactPoint[] contacts
        {
            get { return contactPoints; }
        }
    }

    public struct ContactPoint
    {
        internal Vector3 m_Normal;

        // Points from the other collider towards this one.
        public Vector3 normal
        {
            get { return m_Normal; }
        }
    }
}
