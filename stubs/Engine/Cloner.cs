// Stand-in for the game engine's (Unity's) Instantiate: clones an object tree with its components' fields,
// points references inside the tree at the clones, and wakes the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

		public static GameObject RootOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

		public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var source = RootOf(original);
			var map = new Dictionary<Object, Object>();
			var root = CloneTree(source, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = source.transform.position;
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.localEulerAngles = rotation.Value.eulerAngles;
			if (Engine.Live(root) && root.activeInHierarchy) Engine.SetTreeEnabled(root, true);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = go;
			var t = go.transform;
			map[source.transform] = t;
			t.localPosition = source.transform.localPosition;
			t.localScale = source.transform.localScale;
			t.localEulerAngles = source.transform.localEulerAngles;
			foreach (var c in source.components.Skip(1))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.owner = go;
				if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in source.transform.children)
			{
				var cc = CloneTree(child.gameObject, map);
				cc.transform.parentTransform = t;
				t.children.Add(cc.transform);
			}
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (var type = from.GetType(); type != null && !engineBases.Contains(type); type = type.BaseType)
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return o is not null && map.TryGetValue(o, out var clone) ? clone : o;
			if (value is Array array)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			// Only arrays and List<T> get new copies here. Other references, such as serializable
			// class instances, stay shared, whereas Unity copies them.
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
