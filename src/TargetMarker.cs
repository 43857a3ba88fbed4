/*
 * Shows a lock-on marker in two timed stages: Activate makes it visible, plays a sound and starts
 * a shrink, after which it blinks through vertex colours and then hides itself. fSeqTime is the
 * shared clock; it is reset between stages and clamped to each stage's length so that the end
 * check is reached exactly.
 */
using UnityEngine;

// 目標マーカー
public class TargetMarker : MonoBehaviour
{
	[SerializeField] private float TargettingTime = 0.3f;		// 集中に掛かる時間
	[SerializeField] private float TargettingScaleMax = 1.0f;	// マーカー縮小しきったときの拡大
	[SerializeField] private float TargettingScaleMin = 0.5f;	// マーカー拡大しきったときの縮小
	[SerializeField] private float BlinkTime = 0.25f;			// 点滅に掛かる時間
	[SerializeField] private float BlinkCount = 4.0f;			// 点滅回数

	private enum STATE
	{
		IDLE,			// 表示しない
		TARGETTING,		// 集中中
		BLINK,			// 点滅中
	}
	private STATE mState;
	private float fScale;
	private float fSeqTime;

	private Mesh _mesh;											// メッシュクラスへのアクセッサ
	private Color[] _newColor;

	/// <summary>
	/// 初期化
	/// </summary>
	void Start ()
	{
		renderer.enabled = false;
		mState = STATE.IDLE;
	}
	
	/// <summary>
	/// 更新処理
	/// </summary>
	void Update ()
	{
		switch (mState)
		{
			case STATE.IDLE:
			break;			// 表示しない

			case STATE.TARGETTING:		// 集中表示中

				// With the defaults, scale runs from 1.0 to 0.5 over 0.3 seconds; at 0.15 seconds
				// it is 0.75.
				float scale = Mathf.Lerp(
					TargettingScaleMax, 
					TargettingScaleMin, 
					fSeqTime / TargettingTime);

				gameObject.transform.localScale = new Vector3(scale,scale,scale);

				if ( fSeqTime >= TargettingTime)
				{
					// 集中表示終了
					fSeqTime = 0;
					// The switch happens on the frame after fSeqTime is clamped to TargettingTime,
					// so the minimum scale is drawn once before blinking.
					mState = STATE.BLINK;
				}
				else
				{
					fSeqTime += Time.deltaTime;
					fSeqTime = Mathf.Clamp(fSeqTime,0,TargettingTime);
				}
			break;

			case STATE.BLINK:			// 点滅表示中

				_mesh = gameObject.GetComponent<MeshFilter>().mesh;
				_newColor = _mesh.colors;

				// Blink 処理
				//　【 Blink で使われるアルゴリズム！ 】
				// 	⇒　cos カーブ
				
				float blink = Mathf.Cos( fSeqTime / BlinkTime * Mathf.PI * 2 * BlinkCount);
				
				// The cosine completes BlinkCount cycles over BlinkTime, four cycles in 0.25
				// seconds by default, and within each cycle alpha runs from 1 down to -1 and back.
				Color materialColor = new Color(1, 1, 1, blink);
				
				for (int i = 0; i < _mesh.colors.Length; i++) 
				{
					_newColor[i] = materialColor;
				}
				_mesh.colors = _newColor;


				// 点滅終了（オフ）

				if ( fSeqTime >= BlinkTime)
				{
					Deactivate();
				}
				else
				{
					fSeqTime += Time.deltaTime;
					fSeqTime = Mathf.Clamp(fSeqTime,0,BlinkTime);
				}
			break;
		}
	}

	public void Activate()
	{
		renderer.enabled = true;
		mState = STATE.TARGETTING;
		fSeqTime = 0;

		GameSoundManager.Instance.playSE(
			GameSoundManager._SOUND_SE._SOUND_SE_WORLD_LOCK_ON,
			false,
			false,
			3);
	}

	public void Deactivate()
	{
		renderer.enabled = false;
		mState = STATE.IDLE;
	}

	/// <summary>
	/// True through both the shrink and the blink stage.
	/// </summary>
	public bool IsActive()
	{
		if (mState == STATE.IDLE)
			return false;

		return true;
	}
}
