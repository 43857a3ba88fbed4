using UnityEngine;

/// <summary>
/// ステージ選択マップごとの表示パラメータ。マップの prefab に付き、GUIScreenStageSelect が読む。
/// </summary>
public class GUIMapParam : MonoBehaviour
{
	/// <summary>
	/// エリア全体を見る時の拡大率。
	/// </summary>
	public float AREA_SCALE = 0.5f;
	/// <summary>
	/// エリアクリア演出の時の拡大率。
	/// </summary>
	public float AREA_CLEAR_SCALE = 0.5f;
	/// <summary>
	/// ステージを見る時の拡大率。
	/// </summary>
	public float STAGE_SCALE = 2.4f;
	/// <summary>
	/// 拡大率の上限。
	/// </summary>
	public float STAGE_MIN = 3f;
	/// <summary>
	/// 拡大率の下限。
	/// </summary>
	public float STAGE_MAX = 1.5f;
	/// <summary>
	/// マップ画像の幅と高さ (ピクセル)。
	/// </summary>
	public float MAP_W = 2048f;
	public float MAP_H = 2048f;
	/// <summary>
	/// エリアクリア演出でずらす量 (クリアしたエリアごと)。
	/// </summary>
	public Vector3[] vADD_VECTOR = new Vector3[3];
}
