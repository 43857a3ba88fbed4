// Stand-in of the ex2D sprite library: exGUIBorder, the border widths of a nine-sliced element.
using UnityEngine;

public class exGUIBorder : ScriptableObject
{
	public RectOffset border = new RectOffset();
}
