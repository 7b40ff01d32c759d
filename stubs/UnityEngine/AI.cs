// Stand-in for the Unity engine (UnityEngine.AI): a NavMeshAgent that walks straight to its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        private bool m_HasPath;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool isStopped { get; set; }
        public Vector3 destination { get; private set; }
        public Vector3 velocity { get; private set; }
        /// <summary>
        /// Always true in this stub, whereas Unity reports whether the agent is actually placed on
        /// a NavMesh.
        /// </summary>
        public bool isOnNavMesh => true;
        public bool pathPending => false;
        public float remainingDistance => m_HasPath ? Vector3.Distance(transform.position, destination) : 0f;

        /// <summary>
        /// In this stub the agent always succeeds with a straight-line route, whereas Unity plans a
        /// path over the NavMesh and can fail.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            m_HasPath = true;
            return true;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            m_HasPath = false;
            velocity = Vector3.zero;
            return true;
        }

        // Each frame: moves at speed toward the destination (stopping at stoppingDistance) and faces the way it goes.
        internal override void EngineUpdate()
        {
            velocity = Vector3.zero;
            if (!m_HasPath || isStopped || Time.deltaTime <= 0)
            {
                return;
            }
            Vector3 from = transform.position;
            Vector3 to = destination - from;
            float step = Mathf.Min(speed * Time.deltaTime, Mathf.Max(to.magnitude - stoppingDistance, 0f));
            if (step <= 0)
            {
                return;
            }
            Vector3 dir = to.normalized;
            transform.position = from + dir * step;
            velocity = dir * (step / Time.deltaTime);
            if (new Vector3(dir.x, 0, dir.z) != Vector3.zero)
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0, dir.z));
            }
        }
    }
}
