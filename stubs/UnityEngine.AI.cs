// Stand-in for Unity's navigation (UnityEngine.AI.NavMeshAgent): there is no navmesh, so each frame an
// agent that is not stopped moves straight at its destination at its speed.
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 velocity;
		Vector3 destination;
		bool hasPath, stopped;

		public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}
		public void Stop() => stopped = true;
		public void Resume() => stopped = false;

		void Update()
		{
			if (stopped || !hasPath) return;
			Vector3 way = destination - transform.position;
			float step = speed * Time.deltaTime;
			velocity = way.magnitude > step ? way.normalized * speed : Vector3.zero;
			transform.position += way.magnitude > step ? velocity * Time.deltaTime : way;
		}
	}
}
