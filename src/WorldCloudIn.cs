using UnityEngine;

// ワールド選択に入る時の雲演出（画面を覆った雲が外へ晴れていく）
/// <summary>
/// Each time the object is activated, its child clouds start at their placed positions (covering
/// the screen) and move MoveRate times outward over PlayTime.
/// </summary>
public class WorldCloudIn : WorldCloudBase
{
	protected override float Rate(float t)
	{
		return Mathf.Lerp(1f, MoveRate, t);
	}
}
