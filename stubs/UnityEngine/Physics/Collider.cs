// Stand-in for the engine's Collider, BoxCollider, SphereCollider, MeshCollider and WheelCollider (UnityEngine):
// each shape has world bounds (the axis-aligned box around its rotated, scaled local box) that rays and spheres test.
namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;
        PhysicMaterial instanceMaterial;

        internal Collider()
        {
            Physics.Hook();
        }

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        public Rigidbody attachedRigidbody
        {
            get { return go != null ? go.GetComponentInParent<Rigidbody>() : null; }
        }

        // The engine hands each collider its own instance of its material on first use.
        public PhysicMaterial material
        {
            get
            {
                if (instanceMaterial == null)
                {
                    instanceMaterial = new PhysicMaterial();
                    instanceMaterial.name = "Default (Instance)";
                }
                return instanceMaterial;
            }
        }

        // A disabled collider, or one on an inactive object, has empty bounds, as in the engine.
        public Bounds bounds
        {
            get { return Live ? WorldBounds() : new Bounds(Vector3.zero, Vector3.zero); }
        }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            Bounds b = bounds;
            Vector3 lo = b.min, hi = b.max;
            return new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            return Live && Physics.RayBox(ray.origin, ray.direction, maxDistance, this, WorldBounds(), ref hitInfo);
        }

        internal bool Live
        {
            get { return !destroyed && go != null && !go.destroyed && m_Enabled && go.activeInHierarchy; }
        }

        // What a hit or a contact with this collider reports: its body's transform if it has one, else its own.
        internal Transform BodyTransform
        {
            get
            {
                Rigidbody body = attachedRigidbody;
                return body != null ? body.transform : transform;
            }
        }

        // The shape's box in its own space: a collider with no shape of its own (a mesh) is a unit box.
        internal virtual Bounds LocalBox()
        {
            return new Bounds(Vector3.zero, Vector3.one);
        }

        internal virtual Bounds WorldBounds()
        {
            Transform t = transform;
            Bounds local = LocalBox();
            Vector3 scale = t.lossyScale;
            Quaternion rotation = t.rotation;
            Vector3 position = t.position;
            Vector3 c = local.center, e = local.extents;
            Bounds world = new Bounds(position + rotation * Vector3.Scale(scale, c), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                world.Encapsulate(new Bounds(position + rotation * Vector3.Scale(scale, corner), Vector3.zero));
            }
            return world;
        }

        // A sphere stays a sphere when turned: the world box is the scaled radius around the centre.
        internal Bounds SphereBounds(Vector3 center, float radius)
        {
            Vector3 scale = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
            return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] internal Vector3 center;
        [SerializeField] internal Vector3 size = Vector3.one;

        internal override Bounds LocalBox()
        {
            return new Bounds(center, size);
        }
    }

    public class SphereCollider : Collider
    {
        [SerializeField] internal Vector3 center;
        [SerializeField] internal float radius = 0.5f;

        internal override Bounds WorldBounds()
        {
            return SphereBounds(center, radius);
        }
    }

    public class MeshCollider : Collider
    {
        [SerializeField] bool m_Convex;

        public bool convex
        {
            get { return m_Convex; }
        }
    }

    public class WheelCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] float m_Radius = 0.5f;
        [SerializeField] float m_SuspensionDistance = 0.3f;

        public Vector3 center
        {
            get { return m_Center; }
        }

        public float radius
        {
            get { return m_Radius; }
        }

        public float suspensionDistance
        {
            get { return m_SuspensionDistance; }
        }

        internal override Bounds WorldBounds()
        {
            return SphereBounds(m_Center, m_Radius);
        }
    }
}
