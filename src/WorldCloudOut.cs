using UnityEngine;

// ワールド選択から抜ける時の雲演出（雲が外から集まって画面を覆う）
/// <summary>
/// Each time the object is activated, its child clouds start MoveRate times farther out than
/// their placed positions and close in over PlayTime; IsEnd tells WorldSelectMain when the screen
/// is covered.
/// </summary>
public class WorldCloudOut : WorldCloudBase
{
	protected override float Rate(float t)
	{
		return Mathf.Lerp(MoveRate, 1f, t);
	}
}
