// Stand-in of the ex2D sprite library: exSpriteBorder, a nine-sliced atlas element stretched to a size.
using UnityEngine;

public class exSpriteBorder : exSpriteBase
{
	[SerializeField] protected exGUIBorder guiBorder_;
	[SerializeField] protected exAtlas atlas_;
	[SerializeField] protected Color color_ = Color.white;

	public exGUIBorder guiBorder
	{
		get { return guiBorder_; }
	}

	public exAtlas atlas
	{
		get { return atlas_; }
	}

	public Color color
	{
		get { return color_; }
		set { color_ = value; }
	}

	public void SetBorder(exGUIBorder _guiBorder, exAtlas _atlas, int _index)
	{
		guiBorder_ = _guiBorder;
		atlas_ = _atlas;
		updateFlags |= UpdateFlags.ApplySize | UpdateFlags.ApplyVertices;
	}
}
