using UnityEngine;
using System.Collections.Generic;

// ワールド選択から抜ける時の雲演出（雲が外から集まって画面を覆う）
/// <summary>
/// Each time the object is activated, its child clouds start MoveRate times farther out than
/// their placed positions and close in over PlayTime; IsEnd tells WorldSelectMain when the screen
/// is covered.
/// </summary>
public class WorldCloudOut : MonoBehaviour
{
	[SerializeField] private float PlayTime = 1.0f;		// 覆いきるまでの時間
	[SerializeField] private float MoveRate = 3.0f;		// 開始位置（配置位置の何倍外か）

	private List<Transform> clouds = null;
	private List<Vector3> basePos = null;
	private float elapsed = 0f;

	void OnEnable()
	{
		if (clouds == null)
		{
			clouds = new List<Transform>();
			basePos = new List<Vector3>();
			foreach (Transform child in transform)
			{
				clouds.Add(child);
				basePos.Add(child.localPosition);
			}
		}
		elapsed = 0f;
		Apply();
	}

	void Update()
	{
		if (IsEnd()) return;
		elapsed += Time.deltaTime;
		Apply();
	}

	/// <summary>
	/// 雲が覆いきったか
	/// </summary>
	public bool IsEnd()
	{
		return elapsed >= PlayTime;
	}

	void Apply()
	{
		if (clouds == null) return;
		float t = (PlayTime > 0f) ? Mathf.Clamp01(elapsed / PlayTime) : 1f;
		float rate = Mathf.Lerp(MoveRate, 1f, t);
		for (int i = 0; i < clouds.Count; i++)
		{
			if (clouds[i] == null) continue;
			Vector3 pos = basePos[i];
			clouds[i].localPosition = new Vector3(pos.x * rate, pos.y * rate, pos.z);
		}
	}
}
