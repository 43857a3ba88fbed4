// Stand-in of the ex2D sprite library: exSpriteFont, a text drawn with a bitmap font in a top-to-bottom colour gradient.
using UnityEngine;

public class exSpriteFont : exSpriteBase
{
	[SerializeField] protected string text_ = "";
	[SerializeField] protected Color topColor_ = Color.white;
	[SerializeField] protected Color botColor_ = Color.white;

	public exBitmapFont fontInfo;

	public string text
	{
		get { return text_; }
		set {
			if (text_ != value) {
				text_ = value;
				updateFlags |= UpdateFlags.ApplySize | UpdateFlags.ApplyVertices;
			}
		}
	}

	public Color topColor
	{
		get { return topColor_; }
		set { topColor_ = value; }
	}

	public Color botColor
	{
		get { return botColor_; }
		set { botColor_ = value; }
	}
}
