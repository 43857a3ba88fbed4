/*
 * Blinks a star by fading its _TintColor alpha up over BlinkTimePhase1 seconds and down over
 * BlinkTimePhase2, with the peak capped at 0.3. Each time a fade-out ends, UpdateScale applies the
 * next mirror and rotation pattern while the star is invisible. The serialized Start* values seed
 * Phase, PatternIndex and NowTime, so several stars can blink out of step.
 */
using UnityEngine;

/// <summary>
/// ステージスター挙動管理
/// 1.アルファアニメーション（一律に動かす）
/// 2.Scale変更
/// </summary>
public class BackStar : MonoBehaviour
{
	[SerializeField] private float BlinkTimePhase1 = 0.2f;		// 薄 → 濃（濃くなるまでの時間）
	[SerializeField] private float BlinkTimePhase2 = 0.8f;		// 濃 → 薄（薄くなるまでの時間）
	[SerializeField] private int StartPhase;					// 開始フェーズ
	[SerializeField] private int StartPatternIndex;				// 開始パターン
	[SerializeField] private float StartTime;					// 開始時間（StartPhaseを判定している時間）

	private int Phase;											// フェーズ
	private Vector3 DefaultScale;								// 通常時のScale
	private float NowTime;										// 現在時間（StartPhaseを判定している時間）
	private int PatternIndex;									// 現在選択されているパターン

	/// <summary>
	/// 初期化
	/// </summary>
	void Start ()
	{
		DefaultScale = gameObject.transform.localScale;
		Phase = StartPhase;
		PatternIndex = StartPatternIndex;
		NowTime = StartTime;

		// Applies the starting pattern and advances PatternIndex, so the first change after a
		// fade-out uses StartPatternIndex + 1.
		UpdateScale();
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update ()
	{
		float alpha = 0.0f;
		// A Phase other than 0 or 1 leaves alpha at 0 and never changes phase.
		switch (Phase)
		{
			case 0:
				alpha = NowTime / BlinkTimePhase1;			// 薄 → 濃
				if (alpha >= 1.0f)
				{
					alpha = 1.0f;
					Phase = 1;
					NowTime = 0.0f;
				}
				break;
			case 1:
				alpha = 1.0f - ( NowTime / BlinkTimePhase2 );	// 濃 → 薄
				if (alpha <= 0.0f)
				{
					alpha = 0.0f;
					Phase = 0;
					NowTime = 0.0f;
					UpdateScale();
				}
				break;
		}

		alpha *= 0.3f;

		Color materialColor = new Color(1,1,1,alpha);
		NowTime += Time.deltaTime;
		gameObject.renderer.material.SetColor("_TintColor", materialColor );
	}

	/// <summary>
	/// StartPhaseが0の時を、PatternIndex に従って拡縮（回転）する。(0 - 7)
	/// </summary>
	void UpdateScale()
	{
		// Example: PatternIndex 6 gives 6 % 4 = 2, so x is mirrored and z is not, and 6 / 4 = 1
		// gives a 180 degree turn about y; the index then becomes 7.
		Vector3 scalePolar = new Vector3(1,1,1);

		// xz の拡縮設定
		switch (PatternIndex % 4)
		{
			case 0:
				scalePolar.x = 1.0f; scalePolar.z = 1.0f;
				break;
			case 1:
				scalePolar.x = 1.0f; scalePolar.z = -1.0f;
				break;
			case 2:
				scalePolar.x = -1.0f; scalePolar.z = 1.0f;
				break;
			case 3:
				scalePolar.x = -1.0f; scalePolar.z = -1.0f;
				break;
		}

		// 拡縮をかける
		scalePolar.x *= DefaultScale.x;
		scalePolar.y *= DefaultScale.y;
		scalePolar.z *= DefaultScale.z;
		gameObject.transform.localScale = scalePolar;

		// x 軸を中心に 90度回転、中心点で 0 or 180 回転する。
		gameObject.transform.eulerAngles = new Vector3(90,(PatternIndex / 4) * 180,0);
		PatternIndex++;
	}
}
