/*
 * Holds temporary state passed between screens: power-up results, party selections, quest, PvP,
 * friend, colosseum and shake ids, profile targets, tutorial step and world-select rotations. It
 * also tracks master data and asset bundle version errors and keeps dictionaries of version
 * entries that the Pop methods hand out one at a time. The class is marked Serializable, but
 * fields tagged NonSerialized, such as the dictionaries, the current entries and the rotations,
 * are left out of serialization. Clear resets the plain fields and all version error state.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

//----------------------------------------------------------------------------------
/*!
@brief	システム用一途ローカルデータ保存クラス
*/

[System.Serializable]
public class UserTemporary
{
	/// <summary>
	/// Selects which list the shake history screen shows; USER is 0, which is also the default of
	/// m_nShakeHistoryTypeSelection because Clear does not set that field.
	/// </summary>
	public enum SHAKEHISTORY_TYPE
	{
		USER = 0,
		MONSTER,
	};
	
	public int	m_nPowerUpResultType;		//!<パワーアップ完了時の結果画面のタイプ 0:完了 1:進化、合体
	public bool m_bIsUserPartyCostOver;		//!<パーティコストオバーのユーザーパーティか？
	public int	m_nUserMonsterIdAfterEvolution;			//!<進化後に遷移するユーザーモンスター
	public int	m_nUserMonsterIdAfterFusion;			//!<合体後に遷移するユーザーモンスター

	public string	m_oStrCompassSupoortUrl;		//!<方位コンパスのサポートページURL

	public int[]	m_naMonsterPartyNos;	//!<パーティー番号
	/// <summary>
	/// Jagged array with one inner array of monster ids per party; Clear sets it to null, so check
	/// it before indexing.
	/// </summary>
	public int[][]	m_naaMonsterPartys;		//!<現在選択されている編成の一時保存（モンスターID）
	public int		m_nMonsterPartyDefaultNo;	//!<デフォの編成No
	public int[]	m_naMonsterEndlessPartyNos;	//!<エンドレスパーティー番号
	public int[][]	m_naaMonsterEndlessPartys;		//!<現在選択されているエンドレス編成の一時保存（モンスターID）
	public int[]	m_naMonsterColosseumPartyNos;	//!<コロシアムパーティー番号
	public int		m_nWorldId;				//!<クエストID
	public int		m_nWorldRewardStarNum;	//!<報酬の星ヘソクリ
	public int		m_nWorldDungeonBattleFloorReached;	//!<ダンジョンで到達した階層	

	public bool	m_bPvpSearchFriend;		//!<PvPの情報がフレンド依頼のものか
	public int	m_nPvpSearchId;			//!<PvPのデータ識別ID
	public int	m_nPvpUserId;			//!<次に戦うプレイヤーのID
	public int	m_nPvpHistoryId;		//!<ホワイトボード閲覧用ID
	public int	m_nFriendResponseType;	//!<フレンド承認（拒否）の種類
	public int	m_nFriendShakeId;		//!<フレンド承認用ID

	public int	m_nColosseumResponseType;	//!<コロシアム申請（拒否）の種類
	public int	m_nColosseumShakeId;		//!<コロシアム申請用ID

	public int	m_nShakeMonsterShakeId;		//!<シェイク求めモンスター仲間申請用ID

	/// <summary>
	/// Not serialized, so this temporary result record is left out when this object is serialized.
	/// </summary>
	[NonSerialized]
	public ShakeMonsterResultTempData m_nShakeMonsterResultTempData;	//!<シェイク求める結果画面の表示時の仮データ記録用

	[NonSerialized]
	public ShakeMonsterHistoryDetail m_nShakeMonsterHistoryDetailTempData;	//!<シェイク求める履歴画面の表示時の仮データ記録用

	public SHAKEHISTORY_TYPE	m_nShakeHistoryTypeSelection;	//!<シェイク履歴画面表示時にユーザーとモンスターどちらかのメニュー表示をしているか

	public int	m_nProfileTargetUserId;	//!<プロフィール詳細参照先のユーザーID
	public int m_nProfileFavoriteSetUpdateType;	//!<お気に入りモンスターの上書き(設定)したい種類(継承画面で使用)
	public int m_nProfileFavoriteMonsterId;		//!<お気に入りモンスターID(最終上書きしたいお気に入りモンスターの情報格納専用)
	public bool	m_bProfilePlayerAsOther;	//!<自プレイヤーのプロフィールを他人が見ているか

	public int m_nTutorialStep;				//!<チュートリアル状態

	/// <summary>
	/// Error flags and their matching versions; the Set methods set each pair together and the
	/// Clear methods reset them together.
	/// </summary>
	public bool	m_bMasterDataVersionError;
	public bool m_bAssetBundleVersionError;
	public int m_nMasterDataVersion;
	public int m_nAssetBundleVersion;
	/// <summary>
	/// Keyed by file name in the CreateDummy methods and emptied one entry at a time by the Pop
	/// methods.
	/// </summary>
	[NonSerialized]
	public Dictionary<string, MasterDataVersionInfo> m_oDictMasterDataInfo;
	[NonSerialized]
	public Dictionary<string, AssetBundleVersionInfo> m_oDictAssetBundleInfo;
	[NonSerialized]
	public MasterDataVersionInfo m_oCurMasterDataVersionInfo;
	[NonSerialized]
	public AssetBundleVersionInfo m_oCurAssetBundleVersionInfo;

	public int	m_nColosseumRankingType;		//!<コロシアムランキングの種類

		

	/// <summary>
	/// Rotations are NonSerialized and Clear does not reset them, so they keep their values across
	/// Clear calls.
	/// </summary>
	[NonSerialized]
	public Quaternion	m_rotationSelectWorld;		//!<ワールド選択画面で地球が回転した状態
	[NonSerialized]
	public Quaternion	m_rotationEarthObject;		//!<地球のオブジェクトの回転状態(ワールド選択から他画面から戻ってきたとき用)

	public bool	m_bStandbySelectWorldReturn;		//!<ワールド選択画面に戻るのを待っているか？
	public int	m_nWorldTopClearPhase;				//!<トップのクリア通知で確認する画面

	// Constructor
	public UserTemporary()
	{
		// Reuses Clear so that construction and reset give the same starting values.
		Clear();
	}

	/// <summary>
	/// Not every field is reset here: m_nWorldDungeonBattleFloorReached,
	/// m_nShakeHistoryTypeSelection, m_bStandbySelectWorldReturn, m_nWorldTopClearPhase, the two
	/// shake temp records and both rotations keep their values.
	/// </summary>
	public void Clear()
	{
		m_nPowerUpResultType	= 0;
		m_bIsUserPartyCostOver	= false;
		m_nUserMonsterIdAfterEvolution	= 0;
		m_nUserMonsterIdAfterFusion	= 0;
		m_oStrCompassSupoortUrl	= string.Empty;
		// Party arrays go back to null, not empty, so readers must null-check them after Clear.
		m_naMonsterPartyNos		= null;
		m_naaMonsterPartys		= null;
		m_naMonsterEndlessPartyNos				= null;
		m_naaMonsterEndlessPartys				= null;
		m_naMonsterColosseumPartyNos	= null;
		m_nMonsterPartyDefaultNo=	0;
		m_nWorldId				= 0;
		m_nWorldRewardStarNum	= 0;

		m_bPvpSearchFriend		= false;
		m_nPvpSearchId			= 0;
		m_nPvpUserId			= 0;
		m_nPvpHistoryId			= 0;
		m_nFriendResponseType	= 0;
		m_nFriendShakeId		= 0;

		m_nShakeMonsterShakeId	= 0;

		m_nProfileTargetUserId			= 0;
		m_nProfileFavoriteSetUpdateType	= 0;
		m_nProfileFavoriteMonsterId		= 0;
		m_bProfilePlayerAsOther			= false;

		m_nTutorialStep = 0;

		m_nColosseumShakeId	=	0;
		m_nColosseumResponseType =	0;

		m_nColosseumRankingType	=	0;

		// This also drops both version dictionaries and the current entries.
		ClearVersionError();
	}

	public void ClearVersionError()
	{
		ClearMasterDataVersionError();
		ClearAssetBundleVersionError();
	}

	/// <summary>
	/// Clears the flag, the version number, the pending dictionary and the current entry, so any
	/// entries not yet popped are lost.
	/// </summary>
	public void ClearMasterDataVersionError()
	{
		m_bMasterDataVersionError = false;
		m_nMasterDataVersion = 0;
		m_oDictMasterDataInfo = null;
		m_oCurMasterDataVersionInfo = null;
	}

	public void ClearAssetBundleVersionError()
	{
		m_bAssetBundleVersionError = false;
		m_nAssetBundleVersion = 0;
		m_oDictAssetBundleInfo = null;
		m_oCurAssetBundleVersionInfo = null;
	}

	/// <summary>
	/// Sets only the flag and the version; the info dictionary is left as it is.
	/// </summary>
	public void SetMasterDataVersionError( int version )
	{
		m_bMasterDataVersionError = true;
		m_nMasterDataVersion = version;
	}

	public void SetAssetBundleVersionError( int version )
	{
		m_bAssetBundleVersionError = true;
		m_nAssetBundleVersion = version;
	}

	public bool CheckMasterDataVersionError()
	{
		return m_bMasterDataVersionError;
	}

	public bool CheckAssetBundleVersionError()
	{
		return m_bAssetBundleVersionError;
	}

	public int GetMasterDataVersion()
	{
		return m_nMasterDataVersion;
	}

	public int GetAssetBundleVersion()
	{
		return m_nAssetBundleVersion;
	}

	/// <summary>
	/// True if either error flag is set; the order of the two checks does not change the result.
	/// </summary>
	public bool CheckErrorForUpdateScene()
	{
		if( m_bMasterDataVersionError == true ) { return true; }
		if( m_bAssetBundleVersionError == true ) { return true; }
		return false;
	}
	
	public void CreateDummyMasterDataInfo()
	{
	}

	/// <summary>
	/// Replaces any existing dictionary with 572 entries: two monster icon bundles plus
	/// monster_0001 to monster_0570 from the loop, each with version 1 and keyed by its FileName.
	/// </summary>
	public void CreateDummyAssetBundleInfo()
	{
		m_oDictAssetBundleInfo = new Dictionary<string, AssetBundleVersionInfo>();
		AssetBundleVersionInfo oInfo = null;
		oInfo = new AssetBundleVersionInfo("Images/MonsterIcons/MonsterIconRW_0000.unity3d", 1, "Image", "Images/MonsterIcons/");
		m_oDictAssetBundleInfo.Add(oInfo.FileName, oInfo);
		oInfo = new AssetBundleVersionInfo("Images/MonsterIcons/MonsterIconRW_0001.unity3d", 1, "Image", "Images/MonsterIcons/");
		m_oDictAssetBundleInfo.Add(oInfo.FileName, oInfo);
		for( int i = 1; i <= 570; i++ )
		{
			// D4 pads the number to four digits, so i = 7 gives monster_0007 and i = 570 gives
			// monster_0570.
			string strNo = string.Format("Images/QuestMonster/monster_{0:D4}.unity3d", i);
			oInfo = new AssetBundleVersionInfo(strNo, 1, "Image", "Images/QuestMonster/");
			m_oDictAssetBundleInfo.Add(oInfo.FileName, oInfo);
		}
		// Sets the version to 1 directly without setting the error flag.
		m_nAssetBundleVersion = 1;
	}

	/// <summary>
	/// Same as CreateDummyAssetBundleInfo but with only the first icon bundle, so the dictionary
	/// holds one entry.
	/// </summary>
	public void CreateDummyAssetBundleInfoForTutorial()
	{
		m_oDictAssetBundleInfo = new Dictionary<string, AssetBundleVersionInfo>();
		AssetBundleVersionInfo oInfo = null;
		oInfo = new AssetBundleVersionInfo("Images/MonsterIcons/MonsterIconRW_0000.unity3d", 1, "Image", "Images/MonsterIcons/");
		m_oDictAssetBundleInfo.Add(oInfo.FileName, oInfo);
		m_nAssetBundleVersion = 1;
	}

	public void debugMasterDataInfoDictionaryLog()
	{
	}

	public void debugAssetBundleInfoDictionaryLog()
	{
	}

	/// <summary>
	/// Takes the first key the dictionary enumerates, stores its entry as current, removes it and
	/// returns it; returns null when the dictionary is null or empty. Dictionary enumeration order
	/// is not guaranteed, so entries come out in no set order.
	/// </summary>
	public MasterDataVersionInfo PopMasterDataVersionInfo()
	{
		// The current entry is reset first, so a pop that finds nothing leaves
		// GetCurMasterDataVersionInfo returning null rather than the previous entry.
		m_oCurMasterDataVersionInfo = null;
		if( m_oDictMasterDataInfo != null )
		{
			string strKey = null;
			// The loop breaks after the first key, and the removal happens after the loop, because
			// changing a Dictionary while enumerating it throws.
			foreach( string key  in m_oDictMasterDataInfo.Keys )
			{
				strKey = key;
				break;
			}
			if( strKey != null )
			{
				m_oCurMasterDataVersionInfo = m_oDictMasterDataInfo[strKey];
				m_oDictMasterDataInfo.Remove(strKey);
			}
		}
		return m_oCurMasterDataVersionInfo;
	}

	/// <summary>
	/// Returns the entry from the last Pop call without removing anything.
	/// </summary>
	public MasterDataVersionInfo GetCurMasterDataVersionInfo()
	{
		return m_oCurMasterDataVersionInfo;
	}

	/// <summary>
	/// Same pop logic as PopMasterDataVersionInfo, applied to the asset bundle dictionary and its
	/// current entry.
	/// </summary>
	public AssetBundleVersionInfo PopAssetBundleVersionInfo()
	{
		m_oCurAssetBundleVersionInfo = null;
		if( m_oDictAssetBundleInfo != null )
		{
			string strKey = null;
			foreach( string key  in m_oDictAssetBundleInfo.Keys )
			{
				strKey = key;
				break;
			}
			if( strKey != null )
			{
				m_oCurAssetBundleVersionInfo = m_oDictAssetBundleInfo[strKey];
				m_oDictAssetBundleInfo.Remove(strKey);
			}
		}
		return m_oCurAssetBundleVersionInfo;
	}

	public AssetBundleVersionInfo GetCurAssetBundleVersionInfo()
	{
		return m_oCurAssetBundleVersionInfo;
	}
}
