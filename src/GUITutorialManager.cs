using UnityEngine;

/// <summary>
/// いま動いているチュートリアルの台 (GUITutorialBase) を返す。
/// </summary>
public static class GUITutorialManager
{
	public static GUITutorialBase Instance
	{
		get {
			return GUITutorialBase.instance;
		}
	}
}
