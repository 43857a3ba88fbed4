// Stand-in of the ex2D sprite library: exSprite, one element of an atlas with a colour.
using UnityEngine;

public class exSprite : exSpriteBase
{
	[SerializeField] protected exAtlas atlas_;
	[SerializeField] protected int index_ = -1;
	[SerializeField] protected Color color_ = Color.white;

	public bool useTextureOffset;

	public exAtlas atlas
	{
		get { return atlas_; }
	}

	public int index
	{
		get { return index_; }
	}

	public Color color
	{
		get { return color_; }
		set { color_ = value; }
	}

	// shows element _index of _atlas; with useAtlasSize the sprite takes the element's trimmed size
	public void SetSprite(exAtlas _atlas, int _index, bool _useAtlasSize = true)
	{
		atlas_ = _atlas;
		index_ = _index;
		if (_useAtlasSize && _atlas != null && 0 <= _index && _index < _atlas.elements.Length) {
			Rect r = _atlas.elements[_index].trimRect;
			width = r.width;
			height = r.height;
		}
		updateFlags |= UpdateFlags.ApplySize | UpdateFlags.ApplyVertices;
	}
}
