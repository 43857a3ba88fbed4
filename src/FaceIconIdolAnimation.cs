/*
 * Each frame shows or hides the Badge object by asking masterDataManager whether the check chosen
 * by checkType, first-sale or new gacha item, should be marked; NONE and any other value keep it
 * hidden.
 */
using UnityEngine;

/// <summary>
/// フェイスアイコンのバッジ表示制御
/// </summary>
public class FaceIconIdolAnimation : MonoBehaviour {

	public GameObject Badge;
	public BADGE_CHECK_TYPE checkType;

	public enum BADGE_CHECK_TYPE
	{
		NONE		,	// チェックタイプなし
		FIRST_SALE	,	// 初回半額判定
		NEW_GACHA	,	// 新アイテム判定
	};

	/// <summary>
	/// Running every frame lets the badge follow the master data as soon as it changes; a null
	/// Badge is skipped.
	/// </summary>
	private void Update()
	{
		if( null != Badge )
		{
			if( IsBadgeView() )
			{
				Badge.SetActive(true);
			}
			else
			{
				Badge.SetActive(false);
			}
		}
	}

	private bool IsBadgeView()
	{
		bool isBadgeView = false;
		switch( checkType )
		{
			case BADGE_CHECK_TYPE.NONE:
				isBadgeView = false;
				break;
			case BADGE_CHECK_TYPE.FIRST_SALE:
				isBadgeView = masterDataManager.Instance.IsMarkFirstSale();
				break;
			case BADGE_CHECK_TYPE.NEW_GACHA:
				isBadgeView = masterDataManager.Instance.IsMarkGachaNew();
				break;
			default:
				isBadgeView = false;
				break;
		}
		return isBadgeView;
	}
}
