// Stand-in for the Unity engine: Transform, a translation hierarchy (world position = parent's
// world position + local position) with scale and rotation kept as plain values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		// Setting the parent keeps the world position.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 world = position;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (parentT != null) parentT.children.Add(this);
				position = world;
				if (gameObject.inScene && gameObject.activeInHierarchy) Engine.AwakeTree(gameObject);
			}
		}


		public void Translate(Vector3 v) { localPosition += v; }
		public void Rotate(Vector3 euler) { eulerAngles = eulerAngles + euler; }

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
			eulerAngles = new Vector3(pitch, yaw, 0f);
		}

		// Enumerates a copy, since scripts destroy or move children while iterating.
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}
}
