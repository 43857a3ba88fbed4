/// <summary>
/// A GUIScreen whose empty Awake override skips the base class Awake.
/// </summary>
public class GUIGameScreen : GUIScreen {
	
	protected override void Awake()
	{
	}
	
}
