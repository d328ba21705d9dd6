// Stand-in for the Unity engine, not the engine: the transform hierarchy (no scale).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Position and rotation kept relative to the parent, so children follow it.</summary>
	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;

		internal Transform () { }

		public Transform parent { get { return parentTransform; } }

		/// <summary>Keeps the world position and rotation, as Unity does by default.</summary>
		public void SetParent (Transform newParent)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add (this);
			position = worldPosition;
			rotation = worldRotation;
		}

		public Transform GetChild (int index) { return children [index]; }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }

		public Vector3 InverseTransformDirection (Vector3 direction) { return Quaternion.Inverse (rotation) * direction; }

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.magnitude > 0)
				rotation = Quaternion.LookRotation (direction);
		}

		/// <summary>Turns by the Euler angles about the object's own axes.</summary>
		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}
	}
}
