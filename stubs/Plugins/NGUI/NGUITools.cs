// Stand-in of the NGUI library: NGUITools, its helpers for making children, layers and random numbers.
using UnityEngine;

public static class NGUITools
{
	// a copy of prefab under parent, at the parent's origin and layer
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null) {
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// the layer of t and everything under it
	public static void SetChildLayer(Transform t, int layer)
	{
		for (int i = 0; i < t.childCount; ++i) {
			Transform child = t.GetChild(i);
			child.gameObject.layer = layer;
			SetChildLayer(child, layer);
		}
	}

	// min to max, both included
	public static int RandomRange(int min, int max)
	{
		if (min == max) {
			return min;
		}
		return Random.Range(min, max + 1);
	}
}
