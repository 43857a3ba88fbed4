// Stand-in of the NGUI library: UILabel, a text with its font and gradient colours, kept and not drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] UIFont mFont;
	[SerializeField] Color mGradientTop = Color.white;
	[SerializeField] Color mGradientBottom = Color.white;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public UIFont bitmapFont
	{
		get { return mFont; }
		set { mFont = value; }
	}

	public UIFont font
	{
		get { return mFont; }
		set { mFont = value; }
	}

	public bool applyGradient;

	public Color gradientTop
	{
		get { return mGradientTop; }
		set { mGradientTop = value; }
	}

	public Color gradientBottom
	{
		get { return mGradientBottom; }
		set { mGradientBottom = value; }
	}

	public override Material material
	{
		get { return mFont != null ? mFont.material : null; }
	}
}
