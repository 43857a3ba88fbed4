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

	// the points of the path of that name, or null when no such path is in the scene
	public static Vector3[] GetPath(string name)
	{
		iTweenPath path;
		if (name != null && paths.TryGetValue(name, out path)) {
			return path.nodes.ToArray();
		}
		return null;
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
