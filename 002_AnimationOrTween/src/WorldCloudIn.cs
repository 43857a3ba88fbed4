using UnityEngine;
using System.Collections.Generic;

// ワールド選択に入る時の雲演出（画面を覆った雲が外へ晴れていく）
/// <summary>
/// Each time the object is activated, its child clouds start at their placed positions (covering
/// the screen) and move MoveRate times outward over PlayTime.
/// </summary>
public class WorldCloudIn : MonoBehaviour
{
	[SerializeField] private float PlayTime = 1.0f;		// 晴れきるまでの時間
	[SerializeField] private float MoveRate = 3.0f;		// 終了位置（配置位置の何倍外か）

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

	// 雲が晴れきったか
	bool IsEnd()
	{
		return elapsed >= PlayTime;
	}

	void Apply()
	{
		if (clouds == null) return;
		float t = (PlayTime > 0f) ? Mathf.Clamp01(elapsed / PlayTime) : 1f;
		float rate = Mathf.Lerp(1f, MoveRate, t);
		for (int i = 0; i < clouds.Count; i++)
		{
			if (clouds[i] == null) continue;
			Vector3 pos = basePos[i];
			clouds[i].localPosition = new Vector3(pos.x * rate, pos.y * rate, pos.z);
		}
	}
}
