// Stand-in for the Unity engine's Transform: a parent, children and a local position, rotation
// and scale; world values are worked out through System.Numerics.
using System.Collections;
using System.Collections.Generic;
using Num = System.Numerics;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		internal Num.Matrix4x4 Matrix()
		{
			Num.Matrix4x4 m = Num.Matrix4x4.CreateScale(localScale.N) * Num.Matrix4x4.CreateFromQuaternion(localRotation.N) * Num.Matrix4x4.CreateTranslation(localPosition.N);
			return parentTransform == null ? m : m * parentTransform.Matrix();
		}

		internal float lossyScale { get { return localScale.x * (parentTransform == null ? 1f : parentTransform.lossyScale); } }

		public Vector3 position
		{
			get { return new Vector3(Matrix().Translation); }
			set
			{
				Num.Matrix4x4 inverse;
				Num.Matrix4x4.Invert(parentTransform == null ? Num.Matrix4x4.Identity : parentTransform.Matrix(), out inverse);
				localPosition = new Vector3(Num.Vector3.Transform(value.N, inverse));
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public Vector3 TransformPoint(Vector3 point) { return new Vector3(Num.Vector3.Transform(point.N, Matrix())); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		/// <summary>
		/// Only a direct child's exact name matches here; Unity's Transform.Find also takes a
		/// slash-separated path to deeper descendants.
		/// </summary>
		public Transform Find(string name) { return children.Find(c => c.name == name); }
		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
