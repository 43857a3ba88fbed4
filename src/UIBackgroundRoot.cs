using UnityEngine;

/// <summary>
/// UIBackgroundRoot
/// 背景用OBJのルートOBJ
/// UIBackgroundを持つべき
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class UIBackgroundRoot : UIBase {
	/// <summary>
	/// Returns true, so Show and Hide pass true as the second argument to UIHideTween.
	/// </summary>
	protected override bool recersive{ get{ return true; } }
}
