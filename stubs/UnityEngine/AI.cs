// Stand-in for the Unity engine's navigation: NavMeshAgent moves straight toward its destination each host frame; NavMeshObstacle is a flag.
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour
    {
        bool hasDestination;
        Vector3 target;

        public float speed { get; set; } = 3.5f;
        public int avoidancePriority { get; set; } = 50;
        public Vector3 destination
        {
            get => hasDestination ? target : transform.position;
            set { target = value; hasDestination = true; }
        }

        // Called by the host each frame for an enabled agent on an active object; faces the way it goes (about y only).
        internal void Move()
        {
            if (!enabled || !hasDestination) return;
            Vector3 from = transform.position;
            transform.position = Vector3.MoveTowards(from, target, speed * Time.deltaTime);
            Vector3 d = transform.position - from;
            d.y = 0f;
            if (d.sqrMagnitude > 1e-12f) transform.rotation = Quaternion.LookRotation(d);
        }
    }

    public sealed class NavMeshObstacle : Behaviour { }
}
