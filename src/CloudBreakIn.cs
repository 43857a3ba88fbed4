using UnityEngine;
using System.Collections.Generic;

// ステージ選択画面に入る時の雲演出（雲が割れてマップが見える）
/// <summary>
/// The children of this object are cloud pieces. Show(true) starts with them closed over the map
/// and parts them outward over BreakTime; Reverse closes them again over ReverseTime;
/// ZoomClouds scales the whole cloud layer with the map zoom.
/// </summary>
public class CloudBreakIn : MonoBehaviour
{
	public Vector3 baseScale = Vector3.one;			// 基本スケール（呼び出し側が設定）
	public float BreakTime = 1.5f;					// 雲が割れきるまでの時間
	public float ReverseTime = 1.0f;				// 雲が閉じきるまでの時間
	public float ZoomRate = 2.0f;					// ZoomClouds(true)時の拡大率
	public float ZoomSpeed = 4.0f;					// 拡大縮小の追従速度

	private List<Transform> clouds = new List<Transform>();		// 雲パーツ
	private List<Vector3> closedPos = new List<Vector3>();		// 閉じた時の位置
	private List<Vector3> openOffset = new List<Vector3>();		// 割れた時の移動量
	private float progress = 0f;		// 0:閉じている 1:割れきった
	private int direction = 0;			// 1:割れる -1:閉じる 0:停止
	private Vector3 targetScale = Vector3.one;
	private bool isInit = false;

	/// <summary>
	/// 雲パーツの登録。マップの幅・高さがあれば、雲はその外まで割れる
	/// </summary>
	public void Init(float _mapW = 0f, float _mapH = 0f)
	{
		clouds.Clear();
		closedPos.Clear();
		openOffset.Clear();
		// マップの半分の大きさ（雲レイヤーのスケールで割ったローカル単位）、指定がなければ雲の位置の3倍
		float sx = (baseScale.x != 0f) ? baseScale.x : 1f;
		float sy = (baseScale.y != 0f) ? baseScale.y : 1f;
		float halfW = _mapW / sx * 0.5f;
		float halfH = _mapH / sy * 0.5f;
		foreach (Transform child in transform)
		{
			Vector3 pos = child.localPosition;
			Vector3 dir = new Vector3(pos.x, pos.y, 0f);
			Vector3 offset;
			if (halfW > 0f || halfH > 0f)
			{
				// 中心から外向きに、マップの端を越えるまで
				if (dir.sqrMagnitude < 0.0001f) dir = Vector3.up;
				dir.Normalize();
				offset = new Vector3(dir.x * halfW * 2f, dir.y * halfH * 2f, 0f);
			}
			else
			{
				offset = dir * 2f;
			}
			clouds.Add(child);
			closedPos.Add(pos);
			openOffset.Add(offset);
		}
		targetScale = baseScale;
		transform.localScale = baseScale;
		progress = 0f;
		direction = 0;
		isInit = true;
		Apply();
	}

	/// <summary>
	/// 表示。_play なら閉じた状態から割れ始め、そうでなければ割れた状態で置く
	/// </summary>
	public void Show(bool _play = true)
	{
		if (!isInit) Init();
		gameObject.SetActive(true);
		if (_play)
		{
			progress = 0f;
			direction = 1;
		}
		else
		{
			progress = 1f;
			direction = 0;
		}
		Apply();
	}

	/// <summary>
	/// 演出を飛ばして割れきった状態にする
	/// </summary>
	public void FastForward()
	{
		progress = 1f;
		direction = 0;
		Apply();
	}

	/// <summary>
	/// 雲を閉じる（画面を出る時）
	/// </summary>
	public void Reverse()
	{
		if (!isInit) Init();
		direction = -1;
	}

	/// <summary>
	/// マップのズームに合わせて雲を拡大・元に戻す
	/// </summary>
	public void ZoomClouds(bool _zoomIn)
	{
		targetScale = _zoomIn ? baseScale * ZoomRate : baseScale;
	}

	void Update()
	{
		if (direction > 0)
		{
			progress = (BreakTime > 0f) ? progress + Time.deltaTime / BreakTime : 1f;
			if (progress >= 1f) { progress = 1f; direction = 0; }
			Apply();
		}
		else if (direction < 0)
		{
			progress = (ReverseTime > 0f) ? progress - Time.deltaTime / ReverseTime : 0f;
			if (progress <= 0f) { progress = 0f; direction = 0; }
			Apply();
		}
		if (transform.localScale != targetScale)
		{
			transform.localScale = Vector3.Lerp(transform.localScale, targetScale, Mathf.Clamp01(Time.deltaTime * ZoomSpeed));
			if ((transform.localScale - targetScale).sqrMagnitude < 0.0001f) transform.localScale = targetScale;
		}
	}

	// 進行度から雲パーツの位置を決める（ゆっくり始まり速く抜ける）
	void Apply()
	{
		float t = progress * progress;
		for (int i = 0; i < clouds.Count; i++)
		{
			if (clouds[i] == null) continue;
			clouds[i].localPosition = closedPos[i] + openOffset[i] * t;
		}
	}
}
