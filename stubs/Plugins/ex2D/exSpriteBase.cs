// Stand-in of the ex2D sprite library: exSpriteBase, a plane with a scale (ex2D's sprites, fonts and borders derive from it).
using UnityEngine;

public class exSpriteBase : exPlane
{
	[SerializeField] protected Vector2 scale_ = Vector2.one;

	public Vector2 scale
	{
		get { return scale_; }
		set {
			if (scale_ != value) {
				scale_ = value;
				updateFlags |= UpdateFlags.ApplyVertices;
			}
		}
	}
}
