using UnityEngine;

/// <summary>
/// ワールドトップのナビアイコン１つ分の移動パラメータ（UIWorldTopNaviが設定して使う）.
/// Fields, not properties, because UIWorldTopNavi sets FadeInStartPoint.z directly.
/// </summary>
public class WorldTopNaviIconParam
{
	public Vector3 FadeInStartPoint;		// フェードイン開始位置
	public Vector3 FadeInTargetPoint;		// フェードイン目標位置
	public Vector3 FadeOutTargetPoint;		// フェードアウト目標位置
}
