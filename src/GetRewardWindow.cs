/*
 * Fills in and animates a reward notice. SetParameter picks an icon by asset category, sets the
 * three texts and keeps a close callback that BtnClose runs. PlayClearStumpAnim shows the stamp
 * animation after 0.5 seconds and plays a sound once that animation reaches frame 6.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GetRewardWindow : MonoBehaviour
{
	[SerializeField]
	private UITexture m_IconPicture;
	[SerializeField]
	private UILabel m_TitleText;
	[SerializeField]
	private UILabel m_PresentText;
	[SerializeField]
	private UILabel m_BodyText;
	[SerializeField]
	private GameObject m_ClearStumpSSAnim;

	private System.Action m_CloseCallback;

	private void Awake()
	{
	}

	public void SetParameter( AssetData Item, string TitleText, string BonusText, string BodyText, System.Action CloseCallback = null ) {
		// Replaces any earlier callback, so only the callback from the last SetParameter call runs
		// on close.
		m_CloseCallback = CloseCallback;
		// Categories without a case keep the previous icon texture.
		switch( Item.AssetCategoryId ) {
		case AssetData.CATEGORY.STAR_PIECE:
			m_IconPicture.mainTexture = (Texture2D)Resources.Load( "Images/Reward/Present_icon_star", typeof(Texture) );
			break;
		case AssetData.CATEGORY.GAME_MONEY:
			m_IconPicture.mainTexture = (Texture2D)Resources.Load( "Images/Reward/Present_icon_gold", typeof(Texture) );
			break;
		case AssetData.CATEGORY.FRIEND_POINT:
			m_IconPicture.mainTexture = (Texture2D)Resources.Load( "Images/Reward/Present_icon_gacha", typeof(Texture) );
			break;
		case AssetData.CATEGORY.MONSTER:
			m_IconPicture.mainTexture = MonsterManager.SetMonsterIconTexture( null, Item.AssetValue );
			break;
		}
		m_TitleText.text = TitleText;
		m_PresentText.text = BonusText;
		m_BodyText.text = BodyText;
	}

	public void PlayClearStumpAnim() {
		StartCoroutine(setActiveDelay(0.5f, m_ClearStumpSSAnim, true));
		StartCoroutine(PlayStampSoundCoroutine(6.0f));
	}

	private void BtnClose() {
		if( m_CloseCallback != null ) {
			m_CloseCallback();
		}
	}

	public IEnumerator setActiveDelay(float _delay, GameObject obj, bool isActive)
	{
		yield return new WaitForSeconds(_delay);
		
		// Skips the change if the object was destroyed during the wait.
		if(obj != null)
		{
			obj.SetActive(isActive);
		}
	}

	/// <summary>
	/// Indicated frame, SE reproduction.
	/// </summary>
	/// <returns>The sound coroutine.</returns>
	private IEnumerator PlayStampSoundCoroutine( float delayFrameNum ) {
		SsSprite stampSprite = m_ClearStumpSSAnim.GetComponent<SsSprite>();
		// Polls every frame; delayFrameNum is an animation frame, not a number of seconds, and
		// nothing plays until AnimFrame reaches it.
		while( stampSprite.AnimFrame < delayFrameNum ) {
			yield return null;
		}

		GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_SPECIAL_GET_ITEM, false, false, GameSoundManager._SOUND_SE_TAG._SYSTEM);
	}
}
