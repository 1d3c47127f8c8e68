// Stand-in for Unity's Transform and RectTransform: the parent/child tree with sibling order, local and world
// position, rotation and scale. Every GameObject here carries a RectTransform; anchoredPosition is the
// x and y of localPosition (anchors and pivot are kept but not laid out).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 m_localPosition;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;
		// The Euler angles last set, returned while the rotation is unchanged (as Unity keeps them).
		Vector3 m_eulerHint;
		Quaternion m_hintFor = Quaternion.identity;

		protected Transform() { }

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public int childCount { get { return children.Count; } }

		/// Moves this object under p (null: to the root), last among p's children; worldPositionStays keeps its world placement.
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == m_parent) return;
			for (var t = p; t != null; t = t.m_parent)
				if (t == this) { Debug.LogError("Cannot make a transform a child of itself or its children"); return; }
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			bool was = m_gameObject.activeInHierarchy;
			if (m_parent != null) m_parent.children.Remove(this);
			m_parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			bool now = m_gameObject.activeInHierarchy;
			if (was && !now) Engine.DeactivateTree(m_gameObject);
			else if (!was && now) Engine.ActivateTree(m_gameObject);
		}

		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Transform GetChild(int index) { return children[index]; }

		public void SetSiblingIndex(int index)
		{
			if (m_parent == null) return;
			var list = m_parent.children;
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }

		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

		public Vector3 localEulerAngles
		{
			get { return m_hintFor == m_localRotation ? Normalize(m_eulerHint) : m_localRotation.eulerAngles; }
			set { m_localRotation = Quaternion.Euler(value); m_eulerHint = value; m_hintFor = m_localRotation; }
		}

		static Vector3 Normalize(Vector3 e) { return new Vector3(Mathf.Repeat(e.x, 360f), Mathf.Repeat(e.y, 360f), Mathf.Repeat(e.z, 360f)); }

		bool ParentsUnrotated
		{
			get
			{
				for (var t = m_parent; t != null; t = t.m_parent) if (t.m_localRotation != Quaternion.identity) return false;
				return true;
			}
		}

		public Vector3 eulerAngles
		{
			get { return ParentsUnrotated ? localEulerAngles : rotation.eulerAngles; }
			set
			{
				if (ParentsUnrotated) localEulerAngles = value;
				else rotation = Quaternion.Euler(value);
			}
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Vector3 lossyScale
		{
			get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = m_localRotation * Vector3.Scale(m_localScale, p) + m_localPosition;
			return m_parent == null ? v : m_parent.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = m_parent == null ? p : m_parent.InverseTransformPoint(p);
			v = Quaternion.Inverse(m_localRotation) * (v - m_localPosition);
			return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
		}

		// Copies the placement of another transform (for Instantiate).
		internal void CopyLocal(Transform from)
		{
			m_localPosition = from.m_localPosition;
			m_localRotation = from.m_localRotation;
			m_localScale = from.m_localScale;
			m_eulerHint = from.m_eulerHint;
			m_hintFor = from.m_hintFor;
			var r = this as RectTransform;
			var fr = from as RectTransform;
			if (r != null && fr != null)
			{
				r.sizeDelta = fr.sizeDelta;
				r.anchorMin = fr.anchorMin;
				r.anchorMax = fr.anchorMax;
				r.pivot = fr.pivot;
			}
		}
	}

	public sealed class RectTransform : Transform
	{
		RectTransform() { }

		public Vector2 anchoredPosition
		{
			get { var p = localPosition; return new Vector2(p.x, p.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
	}
}
