// Stand-in for the engine's NavMeshAgent and NavMeshObstacle (UnityEngine.AI): with no baked navigation
// mesh here, the whole ground is open, so an agent goes straight toward its destination at its speed
// each frame until it is there or stopped; an obstacle only holds its enabled flag.
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour
    {
        [SerializeField] float m_Speed = 3.5f;
        [SerializeField] float m_Radius = 0.5f;
        bool hasDestination;
        Vector3 target;

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        public bool isStopped { get; set; }

        public Vector3 destination
        {
            get { return hasDestination ? target : transform.position; }
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasDestination = true;
            return true;
        }

        // Called by the stand-in's player loop each frame while the agent is enabled and active.
        void Update()
        {
            if (hasDestination && !isStopped && transform.position != target)
            {
                transform.position = Vector3.MoveTowards(transform.position, target, m_Speed * Time.deltaTime);
            }
        }
    }

    public sealed class NavMeshObstacle : Behaviour
    {
    }
}
