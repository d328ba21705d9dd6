// Stand-in for the Unity engine, not the engine: colliders as axis-aligned boxes, raycasts,
// rigidbodies and contact messages.
using System;
using System.Collections.Generic;
using UnityEngine.AI;

namespace UnityEngine
{
	/// <summary>Stand-in: every collider is an axis-aligned box of size around the object's position plus center.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);

		internal Vector3 min { get { return transform.position + center - size / 2; } }
		internal Vector3 max { get { return transform.position + center + size / 2; } }

		internal bool Holds (Vector3 point)
		{
			Vector3 low = min, high = max;
			return point.x >= low.x && point.x <= high.x && point.y >= low.y && point.y <= high.y && point.z >= low.z && point.z <= high.z;
		}

		internal bool Overlaps (Collider other)
		{
			Vector3 low = min, high = max, otherLow = other.min, otherHigh = other.max;
			return low.x <= otherHigh.x && otherLow.x <= high.x && low.y <= otherHigh.y && otherLow.y <= high.y && low.z <= otherHigh.z && otherLow.z <= high.z;
		}

		/// <summary>The Rigidbody on this object or its nearest ancestor that has one.</summary>
		internal Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.GetComponent<Rigidbody> ())
						return t.gameObject.GetComponent<Rigidbody> ();
				return null;
			}
		}
	}

	public class BoxCollider : Collider { }

	public class CapsuleCollider : Collider { }

	public class CharacterController : Collider { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;

		/// <summary>A force over one physics step of 0.02 s, on a mass of 1.</summary>
		public void AddForce (Vector3 force) { velocity += force * 0.02f; }
	}

	public struct Ray { }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;

		public Transform transform { get { return collider.transform; } }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)> ();

		/// <summary>The nearest enabled collider of an active object within range, skipping those that hold the origin.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			Vector3 d = direction.normalized;
			float nearest = maxDistance;
			foreach (Collider collider in Colliders ()) {
				if (collider.Holds (origin))
					continue;
				float near = 0, far = nearest;
				Vector3 low = collider.min, high = collider.max;
				bool miss = !Slab (origin.x, d.x, low.x, high.x, ref near, ref far)
					|| !Slab (origin.y, d.y, low.y, high.y, ref near, ref far)
					|| !Slab (origin.z, d.z, low.z, high.z, ref near, ref far);
				if (miss || (hitInfo.collider != null && near >= nearest))
					continue;
				nearest = near;
				hitInfo = new RaycastHit { collider = collider, point = origin + d * near };
			}
			return hitInfo.collider != null;
		}

		static bool Slab (float origin, float direction, float low, float high, ref float near, ref float far)
		{
			if (Math.Abs (direction) < 1e-6f)
				return origin >= low && origin <= high;
			float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
			near = Math.Max (near, Math.Min (t1, t2));
			far = Math.Min (far, Math.Max (t1, t2));
			return near <= far;
		}

		static List<Collider> Colliders ()
		{
			List<Collider> colliders = new List<Collider> ();
			foreach (GameObject go in GameObject.all)
				if (go.activeInHierarchy)
					foreach (Component component in go.components)
						if (component is Collider collider && collider.enabled)
							colliders.Add (collider);
			return colliders;
		}

		/// <summary>
		/// Moves non-kinematic bodies and the agents, then sends OnCollisionEnter and OnCollisionExit
		/// for boxes that come to overlap or part where a Rigidbody is on one side, to both objects
		/// and to each Rigidbody's object, and OnControllerColliderHit to a CharacterController that
		/// comes to touch a collider.
		/// </summary>
		internal static void Step ()
		{
			foreach (GameObject go in GameObject.all.ToArray ()) {
				if (!go.activeInHierarchy)
					continue;
				Rigidbody body = go.GetComponent<Rigidbody> ();
				if (body && !body.isKinematic)
					go.transform.position += body.velocity * Time.deltaTime;
				NavMeshAgent agent = go.GetComponent<NavMeshAgent> ();
				if (agent && agent.enabled)
					agent.Move (Time.deltaTime);
			}
			List<Collider> colliders = Colliders ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders [i], b = colliders [j];
					Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
					bool sameBody = bodyA && bodyA == bodyB;
					if (!sameBody && (bodyA || bodyB || a is CharacterController || b is CharacterController) && a.Overlaps (b))
						now.Add ((a, b));
				}
			foreach ((Collider a, Collider b) in now)
				if (!contacts.Contains ((a, b))) {
					Touch (a, b, "OnCollisionEnter");
					if (a is CharacterController)
						a.gameObject.Dispatch ("OnControllerColliderHit", new ControllerColliderHit { collider = b });
					if (b is CharacterController)
						b.gameObject.Dispatch ("OnControllerColliderHit", new ControllerColliderHit { collider = a });
				}
			foreach ((Collider a, Collider b) in contacts)
				if (!now.Contains ((a, b)) && a && b)
					Touch (a, b, "OnCollisionExit");
			contacts = now;
		}

		static void Touch (Collider a, Collider b, string message)
		{
			Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
			if (!bodyA && !bodyB)
				return;
			Send (a, bodyA, new Collision { collider = b }, message);
			Send (b, bodyB, new Collision { collider = a }, message);
		}

		static void Send (Collider self, Rigidbody body, Collision collision, string message)
		{
			self.gameObject.Dispatch (message, collision);
			if (body && body.gameObject != self.gameObject)
				body.gameObject.Dispatch (message, collision);
		}
	}
}
