// Stand-in of the ex2D sprite library: exAtlas, the named elements of one texture.
using UnityEngine;

public class exAtlas : ScriptableObject
{
	[System.Serializable]
	public class Element
	{
		public string name = "";
		public int originalWidth;
		public int originalHeight;
		public Rect trimRect;
		public Rect coords;
		public bool rotated;
	}

	public Element[] elements = new Element[0];
	public Material material;
	public Texture2D texture;

	// -1 when no element has this name
	public int GetIndexByName(string name)
	{
		for (int i = 0; i < elements.Length; ++i) {
			if (elements[i] != null && elements[i].name == name) {
				return i;
			}
		}
		return -1;
	}
}
