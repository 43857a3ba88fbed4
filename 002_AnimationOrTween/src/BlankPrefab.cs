using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Resources に prefab が無い時の、空の prefab の代わり (作られた絵と部品はここに無い)。
/// クラスを付けた GameObject を作り、prefab なら入っているはずの部品 (GameObject・Transform・
/// Component を指す public か [SerializeField] の項目で、空のもの) に空の子オブジェクトを作って入れ、
/// それから Awake させる (prefab の Instantiate と同じく、値が揃ってから Awake)。
/// 作った部品がゲームのクラスなら、その部品も同じように DEPTH 段まで埋める。
/// 自分の instance を static に持つクラス (一つだけの管理役) は部品として作らない。
/// </summary>
public static class BlankPrefab
{
	private const int DEPTH = 3;

	public static GameObject Create (string name, Type type)
	{
		GameObject go = new GameObject (name);
		go.SetActive (false);
		Component c = go.AddComponent (type);
		FillParts (c, go.transform, 0);
		go.SetActive (true);
		return go;
	}

	private static void FillParts (Component c, Transform parent, int depth)
	{
		for (Type t = c.GetType (); t != null && t.Assembly == typeof(BlankPrefab).Assembly; t = t.BaseType) {
			foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!f.IsPublic && !f.IsDefined (typeof(SerializeField), true)) {
					continue;
				}
				if (f.IsInitOnly || f.GetValue (c) != null) {
					continue;
				}
				Type ft = f.FieldType;
				if (ft != typeof(GameObject) && !IsPart (ft)) {
					continue;
				}
				GameObject child = new GameObject (f.Name);
				child.transform.parent = parent;
				if (ft == typeof(GameObject)) {
					f.SetValue (c, child);
				} else if (ft == typeof(Transform)) {
					f.SetValue (c, child.transform);
				} else {
					Component part = child.AddComponent (ft);
					if (depth < DEPTH) {
						FillParts (part, child.transform, depth + 1);
					}
					f.SetValue (c, part);
				}
			}
		}
	}

	private static bool IsPart (Type t)
	{
		if (!typeof(Component).IsAssignableFrom (t) || t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) {
			return false;
		}
		foreach (FieldInfo s in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy)) {
			if (s.FieldType == t) {
				return false;
			}
		}
		foreach (PropertyInfo p in t.GetProperties (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy)) {
			if (p.PropertyType == t) {
				return false;
			}
		}
		return true;
	}
}
