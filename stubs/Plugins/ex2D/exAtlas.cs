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

	// -1 when no element has this name; a blank atlas (Placeholder.IsBlank, in place of a prefab's) holds each sprite
	// the code names, one unit square as a blank plane is (GUIUtilButton.ChangeSpriteAndBoxCollider sizes its button by it)
	public int GetIndexByName(string name)
	{
		for (int i = 0; i < elements.Length; ++i) {
			if (elements[i] != null && elements[i].name == name) {
				return i;
			}
		}
		if (Placeholder.IsBlank(this)) {
			System.Array.Resize(ref elements, elements.Length + 1);
			elements[elements.Length - 1] = new Element { name = name, originalWidth = 1, originalHeight = 1, trimRect = new Rect(0f, 0f, 1f, 1f) };
			return elements.Length - 1;
		}
		return -1;
	}
}
