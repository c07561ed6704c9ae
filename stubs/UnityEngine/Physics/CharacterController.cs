// Stand-in for the engine's CharacterController (UnityEngine): an upright capsule that Move shifts; a downward
// test against the other colliders' bounds stops it on what lies below and tells isGrounded. No sliding, no walls.
namespace UnityEngine
{
    public class CharacterController : Collider
    {
        [SerializeField] float m_Height = 2f;
        [SerializeField] float m_Radius = 0.5f;
        [SerializeField] Vector3 m_Center;
        [SerializeField] float m_SlopeLimit = 45f;
        [SerializeField] float m_StepOffset = 0.3f;
        [SerializeField] float m_SkinWidth = 0.08f;
        [SerializeField] float m_MinMoveDistance = 0.001f;
        bool grounded;

        public float height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public float slopeLimit
        {
            get { return m_SlopeLimit; }
            set { m_SlopeLimit = value; }
        }

        public float stepOffset
        {
            get { return m_StepOffset; }
            set { m_StepOffset = value; }
        }

        public float skinWidth
        {
            get { return m_SkinWidth; }
            set { m_SkinWidth = value; }
        }

        public float minMoveDistance
        {
            get { return m_MinMoveDistance; }
            set { m_MinMoveDistance = value; }
        }

        public bool isGrounded
        {
            get { return grounded; }
        }

        // A downward move stops on the highest top of a solid collider under the capsule that lies no
        // higher than a step above its foot; touching it makes the controller grounded.
        public void Move(Vector3 motion)
        {
            if (!Live)
            {
                Debug.LogError("CharacterController.Move called on inactive controller");
                return;
            }
            grounded = false;
            if (motion.y <= 0f)
            {
                Bounds from = WorldBounds();
                float foot = from.min.y;
                float? floor = Physics.FloorBelow(this, from, motion, foot + m_StepOffset);
                if (floor.HasValue && foot + motion.y <= floor.Value + m_SkinWidth)
                {
                    motion.y = floor.Value - foot;
                    grounded = true;
                }
            }
            transform.position += motion;
        }

        internal override Bounds WorldBounds()
        {
            Vector3 scale = transform.lossyScale;
            float r = m_Radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.z));
            float halfHeight = Mathf.Max(m_Height * Mathf.Abs(scale.y) * 0.5f, r);
            return new Bounds(transform.TransformPoint(m_Center), new Vector3(2f * r, 2f * halfHeight, 2f * r));
        }
    }
}
