/*
 * Dialog for a first-clear reward. SetParameter writes the title and a newline-joined list of
 * reward names, and stores a close callback for BtnClose. PlayClearStumpAnim shows the stamp
 * animation after half a second and plays a sound effect once that animation reaches frame six.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIFirstClearRewardDialog : MonoBehaviour {
	
	[SerializeField]
	private UITexture		m_IconPicture;			// アイコン絵

	[SerializeField]
	private UILabel			m_TitleText;			// ダイアログタイトルテキスト

	[SerializeField]
	private UILabel			m_PresentText;			// プレゼント内容テキスト

	[SerializeField]
	private GameObject		m_ClearStumpSSAnim;		// クリアスタンプSS

	private System.Action	m_CloseCallback;

	private void Awake() {
	}

	/// <summary>
	/// 初回クリア報酬ダイアログパラメータ設定処理
	/// </summary>
	public void SetParameter( AssetData[] ItemArray, string TitleText, Action CloseCallback = null )
	{
		// プレゼントテキスト作成
		string PresentText = string.Empty;
		// The separator goes before every item except the first, so two items give "A\nB" with no
		// trailing newline. An empty array leaves the text empty.
		foreach( AssetData Item in ItemArray )
		{
			if( !string.IsNullOrEmpty( PresentText ) ) {
				PresentText += "\n";
			}
			PresentText += Item.AssetNameAndNum;
		}

		m_TitleText.text   = TitleText;
		m_PresentText.text = PresentText;

		m_CloseCallback = CloseCallback;
	}

	/// <summary>
	/// 初回クリアスタンプのアニメを再生する
	/// </summary>
	public void PlayClearStumpAnim() {

		StartCoroutine( setActiveDelay( 0.5f , m_ClearStumpSSAnim , true ) );

		// スタンプの音を再生。
		StartCoroutine( PlayStampSoundCoroutine( 6.0f ) );
	}

	/// <summary>
	/// 閉じるボタンにより呼ばれる処理
	/// </summary>
	private void BtnClose() {
		if( m_CloseCallback != null ) {
			m_CloseCallback();
		}
	}

	/// <summary>
	/// 引数で指定したディレイをかけて、
	/// 指定したオブジェクトをActiveを指定します。
	/// </summary>
	/// <param name="_delay">ディレイ秒数.</param>
	public IEnumerator setActiveDelay( float _delay, GameObject obj , bool isActive )
	{
		yield return new WaitForSeconds(_delay);
		
		if (obj != null) {
			obj.SetActive(isActive);
		}
	}

	/// <summary>
	/// スタンプの効果音を再生します。
	/// </summary>
	/// <param name="delayFrameNum">再生するアニメのフレーム数.</param>
	private IEnumerator PlayStampSoundCoroutine(float delayFrameNum)
	{ 			
		// Wait frame by frame until the animation reaches the given frame.
		SsSprite stampSprite = m_ClearStumpSSAnim.GetComponent<SsSprite>();
		// delayFrameNum is compared with the sprite's AnimFrame, so 6.0f means frame six, not
		// seconds. The check repeats once per rendered frame until that frame is reached.
		while( stampSprite.AnimFrame < delayFrameNum ) {
			yield return null;
		}
		
		//	スタンプの効果音。
		GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_SPECIAL_GET_ITEM );
	}
}
