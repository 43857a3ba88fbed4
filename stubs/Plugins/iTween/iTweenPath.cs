// Stand-in of the iTween path editor add-on: iTweenPath, a named list of points placed in the scene and read back by name.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	void OnEnable()
	{
		paths[pathName] = this;
	}

	void OnDisable()
	{
		iTweenPath found;
		if (paths.TryGetValue(pathName, out found) && found == this) {
			paths.Remove(pathName);
		}
	}

	// the points of the path of that name; the prefabs that hold the paths are not here (placeholders
	// stand for them), so a name no path in the scene has is a blank path: one point, where a mover that
	// does not move to the path's start stays
	public static Vector3[] GetPath(string name)
	{
		iTweenPath path;
		if (name != null && paths.TryGetValue(name, out path)) {
			return path.nodes.ToArray();
		}
		return new Vector3[] { Vector3.zero };
	}

	// the same points from the last to the first
	public static Vector3[] GetPathReversed(string name)
	{
		Vector3[] nodes = GetPath(name);
		if (nodes != null) {
			System.Array.Reverse(nodes);
		}
		return nodes;
	}
}
