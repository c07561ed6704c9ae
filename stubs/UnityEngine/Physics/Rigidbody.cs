// Stand-in for the engine's Rigidbody, ForceMode and RigidbodyConstraints (UnityEngine): a body that moves by its
// velocity (and gravity) each fixed step; forces change the velocity, constraints freeze axes; a falling body
// comes to rest on the solid collider below it, where friction slows its sliding. No other solver.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        // The engine's default limit on a body's spin, in radians per second.
        const float MaxAngularVelocity = 7f;

        [SerializeField] float m_Mass = 1f;
        [SerializeField] float m_Drag;
        [SerializeField] bool m_UseGravity = true;
        [SerializeField] bool m_IsKinematic;
        [SerializeField] RigidbodyConstraints m_Constraints;
        Vector3 linearVelocity;
        Vector3 spin;
        Vector3 acceleration;
        Vector3 velocityChange;
        Vector3 angularAcceleration;
        Vector3 angularVelocityChange;
        Vector3? nextPosition;
        Quaternion? nextRotation;

        internal Rigidbody()
        {
            Physics.Hook();
        }

        public float mass
        {
            get { return m_Mass; }
            set { m_Mass = Mathf.Max(value, 1e-7f); }
        }

        public float drag
        {
            get { return m_Drag; }
            set { m_Drag = value; }
        }

        public bool useGravity
        {
            get { return m_UseGravity; }
            set { m_UseGravity = value; }
        }

        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set { m_IsKinematic = value; }
        }

        public RigidbodyConstraints constraints
        {
            get { return m_Constraints; }
            set { m_Constraints = value; }
        }

        public bool freezeRotation
        {
            get { return (m_Constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set { m_Constraints = value ? m_Constraints | RigidbodyConstraints.FreezeRotation : m_Constraints & ~RigidbodyConstraints.FreezeRotation; }
        }

        public Vector3 velocity
        {
            get { return linearVelocity; }
            set { linearVelocity = value; }
        }

        public Vector3 angularVelocity
        {
            get { return spin; }
            set { spin = value; }
        }

        public Vector3 position
        {
            get { return transform.position; }
        }

        public void MovePosition(Vector3 position)
        {
            nextPosition = position;
        }

        public void MoveRotation(Quaternion rot)
        {
            nextRotation = rot;
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            Add(force, mode, ref acceleration, ref velocityChange);
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        // The stand-in has no inertia tensor: a torque turns a body as a force moves it, by its mass.
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            Add(torque, mode, ref angularAcceleration, ref angularVelocityChange);
        }

        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddTorque(new Vector3(x, y, z), mode);
        }

        public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddTorque(transform.rotation * new Vector3(x, y, z), mode);
        }

        // Pushes the body away from the explosion, falling off linearly to nothing at the radius (a radius
        // of 0 pushes at full force at any distance); the upwards modifier lowers the apparent centre.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 body = transform.position;
            float distance = Vector3.Distance(body, explosionPosition);
            if (explosionRadius > 0f && distance > explosionRadius)
            {
                return;
            }
            Vector3 direction = body - (explosionPosition - Vector3.up * upwardsModifier);
            direction = direction == Vector3.zero ? Vector3.up : direction.normalized;
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            AddForce(direction * (explosionForce * falloff), mode);
        }

        // Nothing to reset: the stand-in keeps no inertia tensor.
        public void ResetInertiaTensor()
        {
        }

        // A force (per second, by the mass) goes to the rate; an impulse (by the mass) or a velocity change goes
        // to the change applied at once in the next step.
        void Add(Vector3 amount, ForceMode mode, ref Vector3 rate, ref Vector3 change)
        {
            switch (mode)
            {
                case ForceMode.Force:
                    rate += amount / m_Mass;
                    break;
                case ForceMode.Impulse:
                    change += amount / m_Mass;
                    break;
                case ForceMode.VelocityChange:
                    change += amount;
                    break;
            }
        }

        internal bool Live
        {
            get { return !destroyed && go != null && !go.destroyed && go.activeInHierarchy; }
        }

        // One fixed step of dt seconds: the pose moves asked for, then (for a body that is not kinematic)
        // forces, gravity and drag change the velocity, frozen axes stay still, and the body moves and turns.
        internal void Step(float dt)
        {
            Transform t = transform;
            if (nextPosition.HasValue)
            {
                t.position = nextPosition.Value;
                nextPosition = null;
            }
            if (nextRotation.HasValue)
            {
                t.rotation = nextRotation.Value;
                nextRotation = null;
            }
            if (!m_IsKinematic)
            {
                linearVelocity += velocityChange + acceleration * dt;
                if (m_UseGravity)
                {
                    linearVelocity += Physics.gravity * dt;
                }
                spin += angularVelocityChange + angularAcceleration * dt;
                float damping = Mathf.Max(0f, 1f - m_Drag * dt);
                linearVelocity = damping > 0f ? linearVelocity * damping : Vector3.zero;
                linearVelocity = Freeze(linearVelocity, 2);
                spin = Freeze(spin, (int)RigidbodyConstraints.FreezeRotationX);
                if (spin.magnitude > MaxAngularVelocity)
                {
                    spin = spin.normalized * MaxAngularVelocity;
                }
                if (linearVelocity != Vector3.zero)
                {
                    t.position += Land(linearVelocity * dt, dt);
                }
                float speed = spin.magnitude;
                if (speed > 0f)
                {
                    t.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, spin / speed) * t.rotation;
                }
            }
            acceleration = velocityChange = angularAcceleration = angularVelocityChange = Vector3.zero;
        }

        // A downward move stops on the highest top of a solid collider under the body's own solid collider that
        // lies below the body's middle (a body sunk into it comes out on top), the fall ends there, and the
        // friction of the body's collider slows its sliding.
        Vector3 Land(Vector3 motion, float dt)
        {
            Collider own = motion.y < 0f ? go.GetComponents<Collider>().FirstOrDefault(c => c.Live && !c.isTrigger) : null;
            if (own == null)
            {
                return motion;
            }
            Bounds from = own.WorldBounds();
            float? floor = Physics.FloorBelow(own, from, motion, from.center.y);
            if (floor.HasValue && from.min.y + motion.y <= floor.Value)
            {
                motion.y = floor.Value - from.min.y;
                linearVelocity.y = 0f;
                // Resting on the floor, the body's sliding slows by its friction.
                Vector3 slide = new Vector3(linearVelocity.x, 0f, linearVelocity.z);
                float loss = own.material.dynamicFriction * Physics.gravity.magnitude * dt;
                slide = slide.magnitude <= loss ? Vector3.zero : slide - slide.normalized * loss;
                linearVelocity = new Vector3(slide.x, 0f, slide.z);
            }
            return motion;
        }

        // Zeroes the axes whose freeze bits (x at firstBit, then y, z) are set.
        Vector3 Freeze(Vector3 v, int firstBit)
        {
            int bits = (int)m_Constraints;
            return new Vector3((bits & firstBit) != 0 ? 0f : v.x, (bits & firstBit << 1) != 0 ? 0f : v.y, (bits & firstBit << 2) != 0 ? 0f : v.z);
        }
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePosition = 14,
        FreezeRotationX = 16,
        FreezeRotationZ = 64,
        FreezeRotation = 112
    }
}
