// Stand-in for Unity's NavMeshAgent (UnityEngine.AI): no navigation mesh; the agent walks straight
// to its destination at its speed while enabled, facing the way it walks.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        private Vector3 m_Destination;
        private bool m_HasPath;
        public float speed = 3.5f;

        public float remainingDistance
        {
            get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; }
        }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        private void Update()
        {
            if (!m_HasPath || speed <= 0f) { return; }
            Vector3 way = m_Destination - transform.position;
            way.y = 0f;
            if (way != Vector3.zero) { transform.rotation = Quaternion.LookRotation(way); }
            transform.position = Vector3.MoveTowards(transform.position, m_Destination, speed * Time.deltaTime);
        }
    }
}
