/*
 * Keeps one object per name across scene loads and destroys any later object that wakes with a
 * name already kept.
 */
using UnityEngine;
using System.Collections.Generic;

public class HoldObject : MonoBehaviour
{
	private static Dictionary<string, GameObject> hold = new Dictionary<string, GameObject>();

	void Awake()
	{
		if (hold.ContainsKey(gameObject.name))
		{
			Destroy(gameObject);
		}
		else
		{
			GameObject.DontDestroyOnLoad(gameObject);
			hold[gameObject.name] = gameObject;
		}
	}
}
