// Stand-in of the ex2D sprite library: exBitmapFont, the glyph sheet an exSpriteFont draws with.
using UnityEngine;

public class exBitmapFont : ScriptableObject
{
}
