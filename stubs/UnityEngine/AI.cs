// Stand-in for the Unity engine, not the engine: a navigation agent without a navigation mesh.
namespace UnityEngine.AI
{
	/// <summary>Moves straight toward its destination at speed and stops once within stoppingDistance.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		Vector3 target;
		bool hasTarget;

		public Vector3 destination {
			get { return target; }
			set { target = value; hasTarget = true; }
		}

		internal void Move (float deltaTime)
		{
			Vector3 way = target - transform.position;
			if (hasTarget && way.magnitude > stoppingDistance)
				transform.position += way.normalized * System.Math.Min (speed * deltaTime, way.magnitude);
		}
	}
}
