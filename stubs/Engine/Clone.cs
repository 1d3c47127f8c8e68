// Stand-in for Unity's Instantiate: clones a GameObject tree with its components. Fields are copied as Unity
// serializes them (for scripts: public or [SerializeField] fields of serializable kinds; for the engine's own
// components: all their state); arrays, lists and [Serializable] classes are copied deeply, and references to
// objects and components of the cloned tree point to their clones. UnityEvent listeners are copied, moved to the
// clones where their target is in the tree. The copy is a new root object with the original's local placement.
// Other objects (assets) are copied member by member.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var comp = original as Component;
			var source = original as GameObject ?? (comp != null ? comp.gameObject : null);
			if (source == null)
			{
				var copy = original.ShallowCopy();
				copy.NewIdentity();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			var root = CreateTree(source.transform, null, map, pairs);
			root.m_name = source.m_name + "(Clone)";

			Func<object, object> remap = o => { object m; return map.TryGetValue(o, out m) ? m : o; };
			foreach (var p in pairs) CopyFields(p.Key, p.Value, remap);

			if (root.activeInHierarchy) Engine.ActivateTree(root);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CreateTree(Transform src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var s = src.gameObject;
			var go = new GameObject(s.m_name, true);
			go.m_active = s.m_active;
			map[s] = go;
			map[src] = go.transform;
			go.transform.CopyLocal(src);
			if (parent != null)
			{
				go.transform.m_parent = parent;
				parent.children.Add(go.transform);
			}
			foreach (var c in s.components.ToArray())
			{
				if (c is Transform || c.destroyed) continue;
				var d = go.Construct(c.GetType());
				go.components.Add(d);
				map[c] = d;
				pairs.Add(new KeyValuePair<Component, Component>(c, d));
			}
			foreach (var child in src.children.ToArray()) CreateTree(child, go.transform, map, pairs);
			return go;
		}

		static void CopyFields(Component from, Component to, Func<object, object> remap)
		{
			var b = from as Behaviour;
			if (b != null) ((Behaviour)to).SetEnabledQuietly(b.enabled);
			for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(Fields))
				{
					if (!engine && !Serialized(f)) continue;
					f.SetValue(to, Copy(f.GetValue(from), remap, 0));
				}
			}
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
			var t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) t = t.GetGenericArguments()[0];
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t == typeof(object)) return false;
			if (t.IsGenericType && !typeof(Events.UnityEventBase).IsAssignableFrom(t)) return false;
			// Any struct passes this check. Unity serializes a script's own struct only when it is
			// marked [Serializable], so it leaves such a field at its initial value in the clone,
			// while this stub copies it.
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)
				|| t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object Copy(object value, Func<object, object> remap, int depth)
		{
			if (value == null) return null;
			if (value is Object) return remap(value);
			var ev = value as Events.UnityEventBase;
			if (ev != null) return ev.CloneWith(remap);
			var arr = value as Array;
			if (arr != null)
			{
				// Unity does not serialize multidimensional arrays, so its clone keeps the field's
				// initial value. This stub gives the clone a shallow copy of the original's array.
				if (arr.Rank != 1) return arr.Clone();
				var copy = (Array)arr.Clone();
				for (int i = 0; i < arr.Length; i++) copy.SetValue(Copy(arr.GetValue(i), remap, depth + 1), i);
				return copy;
			}
			var type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value) list.Add(Copy(item, remap, depth + 1));
				return list;
			}
			if (type.IsPrimitive || type.IsEnum || type.IsValueType || value is string || value is Delegate) return value;
			if (depth < 7 && type.Assembly != typeof(object).Assembly && type.IsDefined(typeof(SerializableAttribute), false))
			{
				var copy = RuntimeHelpers.GetUninitializedObject(type);
				for (var t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (var f in t.GetFields(Fields)) f.SetValue(copy, Copy(f.GetValue(value), remap, depth + 1));
				return copy;
			}
			return value;
		}
	}
}
