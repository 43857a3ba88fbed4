/*
 * Serializable data classes edited in the Inspector: an object paired with an offset, a layout
 * naming an object together with a target list, and a prefab spawn entry.
 */
using UnityEngine;
using System;

[System.Serializable]
public class WorldTopIconDeactivateLayout
{
	public GameObject Obje;
	public Vector3 Offset;
}

[System.Serializable]
public class WorldTopIconLayout
{
	public GameObject DeactivateObject;
	public string DeactivateObjectName;
	public WorldTopIconDeactivateLayout[] TargetList;
}

[System.Serializable]
public class SpawnObjeNode
{
	public GameObject SpawnPrefab;

	[HideInInspector]
	public GameObject SpawnedObject;

	public Vector3 Position;
	public GameObject TargetObject;
	public string SendMessage;
}
