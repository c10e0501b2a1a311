// Stand-in for UnityEngine.AI.NavMeshAgent (Unity engine, AI module): no navmesh is baked, so each
// frame the agent moves its transform straight toward its destination in x and y (z is kept) at
// speed units per second, and stands still while within stoppingDistance of it.
namespace UnityEngine.AI
{
    // A MonoBehaviour (Unity's is a Behaviour) so that the engine's lifecycle calls its Update.
    public sealed class NavMeshAgent : MonoBehaviour
    {
        [SerializeField] private float m_Speed = 3.5f;
        [SerializeField] private float m_StoppingDistance = 0f;
        [SerializeField] private bool m_UpdateRotation = true;
        [SerializeField] private bool m_UpdateUpAxis = true;

        // The path is not serialized: a copy made by Instantiate has no destination.
        bool hasDestination;
        Vector3 destination;

        public float speed
        {
            get => m_Speed;
            set => m_Speed = value;
        }

        public float stoppingDistance
        {
            get => m_StoppingDistance;
            set => m_StoppingDistance = value;
        }

        /// <summary>State only: the stand-in agent never rotates its transform.</summary>
        public bool updateRotation
        {
            get => m_UpdateRotation;
            set => m_UpdateRotation = value;
        }

        /// <summary>State only: the stand-in agent always moves in the x-y plane.</summary>
        public bool updateUpAxis
        {
            get => m_UpdateUpAxis;
            set => m_UpdateUpAxis = value;
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            return true;
        }

        /// <summary>Moves the agent to the point at once and clears its destination, as Unity's Warp does.</summary>
        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            hasDestination = false;
            return true;
        }

        void Update()
        {
            if (!hasDestination) return;
            Vector3 pos = transform.position;
            float dx = destination.x - pos.x;
            float dy = destination.y - pos.y;
            float dist = System.MathF.Sqrt(dx * dx + dy * dy);
            if (dist <= m_StoppingDistance || dist <= 0f) return;
            float step = m_Speed * Time.deltaTime;
            if (step <= 0f) return;
            if (step >= dist)
            {
                pos.x = destination.x;
                pos.y = destination.y;
            }
            else
            {
                pos.x += dx / dist * step;
                pos.y += dy / dist * step;
            }
            transform.position = pos;
        }
    }
}
