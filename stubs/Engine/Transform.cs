// Stand-in for Unity's Transform and RectTransform: the parent/child tree with sibling order, and each object's
// local position and scale and the Euler angles last set (there is no world placement: a new parent, with or without
// worldPositionStays, leaves them as they are). Every GameObject here carries a RectTransform; anchoredPosition is
// the x and y of localPosition (sizeDelta is kept but not laid out).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 m_localPosition;
		Vector3 m_localScale = Vector3.one;
		Vector3 m_eulerAngles;

		protected Transform() { }

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public int childCount { get { return children.Count; } }

		/// Moves this object under p (null: to the root), last among p's children; its local placement is kept.
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == m_parent) return;
			for (var t = p; t != null; t = t.m_parent)
				if (t == this) { Debug.LogError("Cannot make a transform a child of itself or its children"); return; }
			bool was = m_gameObject.activeInHierarchy;
			if (m_parent != null) m_parent.children.Remove(this);
			m_parent = p;
			if (p != null) p.children.Add(this);
			bool now = m_gameObject.activeInHierarchy;
			if (was && !now) Engine.DeactivateTree(m_gameObject);
			else if (!was && now) Engine.ActivateTree(m_gameObject);
		}

		public Transform GetChild(int index) { return children[index]; }

		public void SetSiblingIndex(int index)
		{
			if (m_parent == null) return;
			var list = m_parent.children;
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }

		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

		public Vector3 eulerAngles { get { return m_eulerAngles; } set { m_eulerAngles = value; } }

		// Copies the placement of another transform (for Instantiate).
		internal void CopyLocal(Transform from)
		{
			m_localPosition = from.m_localPosition;
			m_localScale = from.m_localScale;
			m_eulerAngles = from.m_eulerAngles;
			var r = this as RectTransform;
			var fr = from as RectTransform;
			if (r != null && fr != null) r.sizeDelta = fr.sizeDelta;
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
	}
}
