// Stand-in for the Unity engine's Transform: position, rotation and scale, local and in the world,
// and the parent-child hierarchy. Euler angles read back in [0, 360); angles set as Euler angles
// read back as set.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3? localEuler = Vector3.zero;
		Vector3 scale = Vector3.one;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Vector3 localScale { get => scale; set => scale = value; }

		public Quaternion localRotation
		{
			get => localRot;
			set { localRot = value; localEuler = null; }
		}

		public Vector3 localEulerAngles
		{
			get => localEuler ?? localRot.eulerAngles;
			set { localEuler = Mathf.NormalizeAngles(value); localRot = Quaternion.Euler(value); }
		}

		bool ParentTurned => parentTransform != null && !parentTransform.rotation.IsIdentity;

		public Quaternion rotation
		{
			get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => ParentTurned ? rotation.eulerAngles : localEulerAngles;
			set
			{
				if (ParentTurned) rotation = Quaternion.Euler(value);
				else localEulerAngles = value;
			}
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
			set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		/// <summary>
		/// TransformPoint and InverseTransformPoint are internal in this stub, as are lossyScale
		/// and root below, while Unity's Transform exposes all four publicly.
		/// </summary>
		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = localPos + localRot * Vector3.Scale(scale, p);
			return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
			return new Vector3(Divide(v.x, scale.x), Divide(v.y, scale.y), Divide(v.z, scale.z));
		}

		static float Divide(float a, float b) => b == 0 ? 0 : a / b;

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				if (parentTransform == value) return;
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 e = eulerAngles;
				bool wasTurned = ParentTurned;
				Vector3 s = lossyScale;
				var before = Engine.ActiveStates(gameObject);
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				if (ParentTurned || wasTurned) rotation = r; else localEulerAngles = e;
				Vector3 ps = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
				scale = new Vector3(Divide(s.x, ps.x), Divide(s.y, ps.y), Divide(s.z, ps.z));
				Engine.ActivationChanged(before);
			}
		}

		internal Vector3 lossyScale => parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale);
		internal Transform root => parentTransform == null ? this : parentTransform.root;

		public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
		public void Rotate(Vector3 euler, Space space)
		{
			if (space == Space.Self) localRotation = localRot * Quaternion.Euler(euler);
			else rotation = Quaternion.Euler(euler) * rotation;
		}
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

		/// <summary>Turns the forward axis toward the target, with the world's up kept up.</summary>
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			if (d.magnitude < 1e-6f) return;
			float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
			eulerAngles = new Vector3(pitch, yaw, 0f);
		}

		/// <summary>A direct child by name, or a path of names split by '/'.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform c in children.ToArray())
				foreach (Transform d in c.SelfAndDescendants()) yield return d;
		}

		internal IEnumerable<Transform> SelfAndAncestors()
		{
			for (Transform t = this; t != null; t = t.parentTransform) yield return t;
		}

		internal void CopyLocalFrom(Transform source)
		{
			localPos = source.localPos;
			localRot = source.localRot;
			localEuler = source.localEuler;
			scale = source.scale;
		}
	}
}
