// Stand-in of the Unity engine: Instantiate, a deep copy of a GameObject hierarchy with its components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
	internal static class Cloner
	{
		// the copies Instantiate made (each root with its original)
		internal static readonly System.Runtime.CompilerServices.ConditionalWeakTable<GameObject, GameObject> Copies = new System.Runtime.CompilerServices.ConditionalWeakTable<GameObject, GameObject>();

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				var copy = original is Material m ? new Material(m) : (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, original.GetType(), new Dictionary<Object, Object>(), 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var clone = CopyTree(go, null, map);
			clone.name = go.name + "(Clone)";
			if (clone.activeInHierarchy) Copies.Add(clone, go);	// its parts woke at the copy (Placeholder.Blank)
			var t = clone.transform;
			foreach (var pair in map)
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
			t.localPosition = position ?? go.transform.position;
			t.localRotation = rotation ?? go.transform.rotation;
			if (clone.activeInHierarchy) EngineHost.ActivateTree(t, true);
			return map[original];
		}

		// new objects, inactive until the whole copy is made, then with the original's flags
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var dst = new GameObject(src.name);
			dst.selfActive = false;
			dst.layer = src.layer;
			dst.tag = src.tag;
			dst.placeholder = src.placeholder;
			map[src] = dst;
			map[src.transform] = dst.transform;
			if (parent != null)
			{
				dst.transform.parentTransform = parent;
				parent.children.Add(dst.transform);
			}
			foreach (var c in src.Live())
			{
				if (c is Transform) continue;
				var copy = EngineHost.CreateComponent(dst, c.GetType());
				if (c is Behaviour b) ((Behaviour)copy).enabledFlag = b.enabledFlag;
				map[c] = copy;
			}
			// (the copy's own walk over the children there are: no game code's walk, which a placeholder answers with the children it looks for)
			foreach (Transform child in src.transform.children.ToList()) if (Object.Alive(child)) CopyTree(child.gameObject, dst.transform, map);
			dst.selfActive = src.selfActive;
			return dst;
		}

		// the game's classes follow the engine's rule (public or [SerializeField] fields); stand-ins copy every field not [NonSerialized]
		static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) return true;
			return f.DeclaringType.Assembly.GetName().Name != "Assembly-CSharp";
		}

		// as the engine's serializer leaves them before Awake: a serialized field of the game's classes
		// that is null and holds a string, an array or List<T> of serialized values, or a [Serializable]
		// class, gets "", an empty one or a new instance (filled the same way, 7 levels deep)
		internal static void FillSerialized(object obj)
		{
			FillSerialized(obj, obj.GetType(), 0);
		}

		static void FillSerialized(object obj, Type type, int depth)
		{
			for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				if (t.Assembly.GetName().Name != "Assembly-CSharp") continue;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f) || f.GetValue(obj) != null) continue;
					var ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(obj, "");
					else if (ft.IsArray && ft.GetArrayRank() == 1 && SerializedElement(ft.GetElementType())) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && SerializedElement(ft.GetGenericArguments()[0])) f.SetValue(obj, Activator.CreateInstance(ft));
					else if (depth < 7 && SerializableClass(ft))
					{
						var inst = Activator.CreateInstance(ft, true);
						FillSerialized(inst, ft, depth + 1);
						f.SetValue(obj, inst);
					}
				}
			}
		}

		static bool SerializedElement(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsSerializable && !t.IsGenericType && !t.IsArray && (t.IsValueType || SerializableClass(t)));
		}

		static bool SerializableClass(Type t)
		{
			return t.IsClass && t.IsSerializable && !t.IsAbstract && !t.IsGenericType && !typeof(Object).IsAssignableFrom(t)
				&& t.Assembly.GetName().Name == "Assembly-CSharp"
				&& t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f)) continue;
					object copy;
					if (TryCopy(f.GetValue(src), map, depth, out copy)) f.SetValue(dst, copy);
				}
		}

		static bool TryCopy(object v, Dictionary<Object, Object> map, int depth, out object copy)
		{
			copy = v;
			if (v == null || v is string || v.GetType().IsValueType) return true;
			if (v is Object o)
			{
				Object mapped;
				if (map.TryGetValue(o, out mapped)) copy = mapped;
				return true;
			}
			var type = v.GetType();
			if (depth > 8) return false;
			if (v is Array a && a.Rank == 1)
			{
				var arr = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (TryCopy(a.GetValue(i), map, depth + 1, out e)) arr.SetValue(e, i);
				}
				copy = arr;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)v)
				{
					object e;
					list.Add(TryCopy(item, map, depth + 1, out e) ? e : null);
				}
				copy = list;
				return true;
			}
			if (type.Assembly == typeof(object).Assembly || type.Assembly == typeof(Uri).Assembly || !type.IsSerializable) return false;
			var inst = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : FormatterServices.GetUninitializedObject(type);
			CopyFields(v, inst, type, map, depth + 1);
			copy = inst;
			return true;
		}
	}
}
