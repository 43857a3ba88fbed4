/*
 * Cycles a top-screen banner animation through an Inspector-set play order, skipping banners whose
 * condition fails. Textures for the current and next banner go into four materials used for plain
 * and transition display. While stamina is below max, the banner sits lower and slides back once
 * stamina is full. A press forwards the current banner's action to the WorldSelectMain object.
 */
using UnityEngine;
using System;
using System.Resources;

[System.Serializable]
public class BannerInfo
{
	/// <summary>
	/// Condition checked by WorldBanner.IsCheckType; a banner is shown or pressable only while that
	/// check returns true.
	/// </summary>
	public enum CHECK_TYPE : int
	{
		NONE = 0,
		DISABLE,
		FIRST_SALE,
		EVENTDUNGEON_ENABLE,
		EVENTDUNGEON_DISABLE,
		ENDELESSDUNGEON_ENABLE,
		WORLD1_AREA1_CLEARED,
	};

	public BannerAction	baAct;										// 押下時のアクション情報.
	public Texture	texBanner;										// バナーテクスチャ.

	public CHECK_TYPE eCheckType;									// チェックタイプ.
}

[System.Serializable]
public class BannerAction
{
	public enum ACTION_TYPE : int
	{
		NONE = 0,
		SCENE = 1,
		API = 2,
		DIALOG = 3,
		WEBVIEW = 4,
		WORLD = 5,
	}
	
	public	string[]	strActName;									// 実行するアクション名.
	public ACTION_TYPE	eActionType;								// アクションを区別する.
	
}

public class WorldBanner : MonoBehaviour
{

	/// <summary>
	/// Shift applied in Start while stamina is below max; Update undoes it by moving -OFFSET_Y,
	/// i.e. 46 up.
	/// </summary>
	private const float	OFFSET_Y = -46.0f;
	
	[SerializeField]
	private SsSprite	Banner		= null;

	// シーン遷移用.
	[SerializeField]
	private Material banner_01_Non = null;
	[SerializeField]
	private Material banner_02_Non= null;

	// 遷移演出用.
	[SerializeField]
	private Material banner_01_Mix = null;
	[SerializeField]
	private Material banner_02_Mul = null;

	/// <summary>
	/// True while the shift is applied, so Update reverses it only once.
	/// </summary>
	private bool bOffsetOn	= false;

	/// 表示するバナーのインデックス
	private int m_iPlayIndex = 0;
	/// 次回表示するバナーのインデックス
	private int m_iPlayIndexNext = 0;
	/// 表示するバナー順
	[SerializeField]
	private int[] iPlayIndexTurnList = new int[4];
	/// 表示するバナー順のインデックス
	private int m_iPlayIndexTurnIndex = 0;

	/// バナーごとの設定(通常)
	[SerializeField]
	private BannerInfo[] bannerInfos = new BannerInfo[ 4 ];

	// Use this for initialization
	void Start()
	{
		// バナーアニメ用のオフセット補正
		if( masterDataManager.Instance.userDataInfo.Stamina < masterDataManager.Instance.userDataInfo.StaminaMax )
		{
			this.transform.localPosition = new Vector3( this.transform.localPosition.x, this.transform.localPosition.y + OFFSET_Y, this.transform.localPosition.z );
			bOffsetOn = true;
		}

		/// 初回用に-1を登録
		m_iPlayIndexTurnIndex = -1;
		/// 1種類ならインデックス切り替えが発生しないように設定
		m_iPlayIndex = m_iPlayIndexNext = GetIndex();

		// The turn index was reset to -1, so GetIndex read entry 0 for both indexes; SetBanner
		// then checks that banner and looks ahead for the next one.
		SetBanner();
		Banner.Play();
	}

	// Update is called once per frame
	void Update()
	{
		// At the last frame the textures move on and the animation restarts from frame 0, so each
		// loop shows the next banner.
		if( Banner.IsLastFrame() )
		{
			SetBanner();
			Banner.AnimFrame = 0.0f;
			Banner.Play();
		}


		/// バナーアニメ用のオフセット補正
		if( bOffsetOn )
		{
			// Once stamina reaches max, the shift is reversed with a 0.5 s tween.
			if( masterDataManager.Instance.userDataInfo.Stamina >= masterDataManager.Instance.userDataInfo.StaminaMax )
			{
				// バナー適用位置に移動
				iTween.MoveAdd( this.gameObject, iTween.Hash( "y", -OFFSET_Y, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInCubic ) );
				bOffsetOn = false;
			}
		}


	}

	/// バナーの更新.
	void SetBanner()
	{
		// The banner chosen as next on the previous pass becomes current, and further entries are
		// tried if its condition no longer holds.
		m_iPlayIndex = m_iPlayIndexNext;
		// Needs at least one eligible entry in the play order, or this loop and the one below
		// never end.
		while( !IsCheckType( m_iPlayIndex ) )
		{
			m_iPlayIndex = GetIndex();
		}

		// 通常シーン遷移時用テクスチャ設定.
		banner_01_Non.mainTexture = bannerInfos[ m_iPlayIndex ].texBanner;
		// 遷移演出エフェクト用テクスチャ設定(交換演出中は前画像はMixモードであり、後の画像はMulモード)
		banner_01_Mix.mainTexture = bannerInfos[ m_iPlayIndex ].texBanner;

		/// 次回表示判定
		do
		{
			// E.g. order {0,1,2,3} with banner 1 DISABLE and current 0: GetIndex gives 1, which
			// fails, then 2, which becomes next.
			m_iPlayIndexNext = GetIndex();
		}
		while( !IsCheckType( m_iPlayIndexNext ) );

		/// 演出用.
		banner_02_Non.mainTexture = bannerInfos[ m_iPlayIndexNext ].texBanner;
		// 遷移演出エフェクト用テクスチャ設定.
		banner_02_Mul.mainTexture = bannerInfos[ m_iPlayIndexNext ].texBanner;
	}

	/// 次回表示インデックス取得
	int GetIndex()
	{
		/// 次回用インデックス切り替え
		m_iPlayIndexTurnIndex = ( m_iPlayIndexTurnIndex + 1 ) % iPlayIndexTurnList.Length;

		// Returned values index bannerInfos, so each list entry must be within its bounds; e.g.
		// with length 4, turn 3 wraps to 0.
		return iPlayIndexTurnList[ m_iPlayIndexTurnIndex ];
	}

	/// バナーの押下（プレハブからSendMessageされる関数）.
	void PushBanner()
	{
		// The condition is checked again at press time, and nothing is sent if it now fails.
		if( IsCheckType( m_iPlayIndex ) )
		{
			GameObject WorldSelectMain = GameObject.Find("WorldSelectMain");
			if( null != WorldSelectMain )
			{
				WorldSelectMain.SendMessage("ActBanner", bannerInfos[m_iPlayIndex].baAct);
			}
		}
	}

	// トップ画面バナー判定用.
	bool IsCheckType( int index )
	{
		// A CHECK_TYPE value with no case below leaves this false.
		bool bResult = false;

		switch( bannerInfos[ index ].eCheckType )
		{
		// 無条件.
		case BannerInfo.CHECK_TYPE.NONE :
			bResult = true;
			break;
		// 強制無効.
		case BannerInfo.CHECK_TYPE.DISABLE :
			bResult = false;
			break;
		// ファーストセール購入済み？.
		case BannerInfo.CHECK_TYPE.FIRST_SALE :
			if( masterDataManager.Instance.IsFirstSaleDone )
			{
				bResult = false;
			}
			else
			{
				bResult = true;
			}
			break;
		// イベントダンジョン解放済み？.
		case BannerInfo.CHECK_TYPE.EVENTDUNGEON_ENABLE :
			if( masterDataManager.Instance.worldQuestData.IsEventDungeonReleased() )
			{
				bResult = true;
			}
			else
			{
				bResult = false;
			}
			break;
		// イベントダンジョン未解放？.
		case BannerInfo.CHECK_TYPE.EVENTDUNGEON_DISABLE :
			if( masterDataManager.Instance.worldQuestData.IsEventDungeonReleased() )
			{
				bResult = false;
			}
			else
			{
				bResult = true;
			}
			break;
		// エンドレスダンジョン（チャレンジ）解放済み？.
		case BannerInfo.CHECK_TYPE.ENDELESSDUNGEON_ENABLE :
			if( masterDataManager.Instance.IsEndlessDungeonReleased )
			{
				bResult = true;
			}
			else
			{
				bResult = false;
			}
			break;
		case BannerInfo.CHECK_TYPE.WORLD1_AREA1_CLEARED:
			if (masterDataManager.Instance.IsClearedWorld01Area01)
			{
				bResult = true;
			}else{
				bResult = false;
			}
			break;
		}

		return bResult;
	}
}
