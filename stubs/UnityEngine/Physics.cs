// A plain stand-in of the Unity engine: rigidbodies, collisions and a navigation agent that walks in a straight line.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool freezeRotation;
		// FixedUpdate runs once per frame here, so the frame's deltaTime is the step.
		void FixedUpdate() { transform.position += velocity * Time.deltaTime; }
	}

	// Adds its world and local force to the body's velocity each step (mass 1), as Unity's does.
	public class ConstantForce : Behaviour
	{
		public Vector3 force, relativeForce;
		void FixedUpdate() { var rb = GetComponent<Rigidbody>(); if (rb != null) rb.velocity += (force + transform.rotation * relativeForce) * Time.deltaTime; }
	}

	public class Collision
	{
		public GameObject gameObject { get; }
		public Transform transform => gameObject.transform;
		public Collision(GameObject other) { gameObject = other; }
	}

	public struct RaycastHit { }

	public class NavMeshPath { }
	public struct NavMeshHit { public Vector3 position; }

	public static class NavMesh
	{
		// The mesh is the flat ground y = 0: the nearest point of it, found when within maxDistance.
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
			return Mathf.Abs(sourcePosition.y) <= maxDistance;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, acceleration = 8, stoppingDistance;
		public bool updateRotation = true, isStopped;
		public Vector3 destination, velocity;
		public NavMeshPath path = new NavMeshPath();
		bool hasPath;

		public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
		public void Resume() { isStopped = false; }
		public void Stop() { isStopped = true; velocity = Vector3.zero; }
		public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0;
		public Vector3 desiredVelocity => isStopped || remainingDistance <= stoppingDistance ? Vector3.zero : (destination - transform.position).normalized * speed;

		void Update()
		{
			float left = remainingDistance - stoppingDistance;
			if (isStopped || left <= 0 || Time.deltaTime <= 0) { velocity = Vector3.zero; return; }
			Vector3 dir = (destination - transform.position).normalized;
			float step = Mathf.Min(speed * Time.deltaTime, left);
			transform.position += dir * step;
			velocity = dir * (step / Time.deltaTime);
			Vector3 flat = new Vector3(dir.x, 0, dir.z);
			if (updateRotation && flat.x * flat.x + flat.z * flat.z > 1e-8f) transform.rotation = Quaternion.LookRotation(flat);
		}
	}
}
