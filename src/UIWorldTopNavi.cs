/*
 * Animates a ring of navigation icons, a rotating layer, a mascot and a dark mask as the world top
 * menu opens and closes. Awake works out three points per icon: where it starts, where it rests
 * and a far-off exit point. FadeIn and FadeOut then drive iTween moves between those points. Each
 * icon's move calls FadeEnd back on completion, which hides the input barrier and clears the flag
 * that IsFade reports. FadeIn also refreshes the notification badges and chooses which colosseum
 * icon is shown.
 */
using UnityEngine;
using System;
using System.Resources;
using System.Collections.Generic;

[System.Serializable]
public class UIWorldTopNavi : MonoBehaviour
{
	//-----------------------------------------------------------------
	// オブジェクト.

	[SerializeField]
	private GameObject BaseObj 			= null;
	[SerializeField]
	private GameObject RotateObj 		= null;
	[SerializeField]
	private GameObject[] NaviIcon		= null;
	/// <summary>
	/// One exSprite per icon, at the same index as NaviIcon; an entry is null when its icon has no
	/// exSprite, and Update skips it.
	/// </summary>
	private exSprite[] NaviIconSprite	= null;

	[SerializeField]
	private GameObject Mascot 					= null;
	[SerializeField]
	private GameObject MascotSlideOutTarget 	= null;

	[SerializeField]
	private float MascotSlideOutTime	= 1.0f;
	[SerializeField]
	private iTween.EaseType MascotSlideOutEaseType;

	/// <summary>
	/// Fade points per icon, worked out once in Awake; they are indexed like NaviIcon, so that
	/// array must keep its size after Awake.
	/// </summary>
	private WorldTopNaviIconParam[] NaviIconParam = null;

	//-----------------------------------------------------------------
	// フェード設定.

	[SerializeField]
	private iTween.EaseType FadeInMoveEaseType;
	[SerializeField]
	private iTween.EaseType FadeInScaleEaseType;
	[SerializeField]
	private float FadeInTime 			= 0.5f;
	[SerializeField]
	private float FadeInStartScale		= 0.25f;
	[SerializeField]
	private float FadeInEndScale 		= 1.0f;
	[SerializeField]
	private float FadeInRotation 		= 60.0f;

	[SerializeField]
	private iTween.EaseType FadeOutMoveEaseType;
	[SerializeField]
	private iTween.EaseType FadeOutScaleEaseType;
	[SerializeField]
	private float FadeOutTargetLength 	= 10000.0f;
	[SerializeField]
	private float FadeOutTime			= 1.0f;
	[SerializeField]
	private float FadeOutEndScale 		= 1.0f;
	[SerializeField]
	private float FadeOutRotation 		= 60.0f;

	[SerializeField]
	private GameObject BarrierObje			= null;
	[SerializeField]
	private GameObject BlackMask			= null;
	[SerializeField]
	private Vector3 MascotBasePosition		= new Vector3(0.0f, 0.0f, 0.0f);
	/// <summary>
	/// Mascot's local z taken in Awake; FadeIn places the mascot at this z minus 2000.
	/// </summary>
	private float MascotBaseLocalZ			= 0.0f;
	/// <summary>
	/// Badge base objects by name, filled by UpdateBadge so that bases it has hidden can still be
	/// reached later.
	/// </summary>
	private Dictionary<string, GameObject> BadgeBaseObj = new Dictionary<string, GameObject>();
	/// <summary>
	/// True from the start of FadeIn or FadeOut until FadeEnd runs.
	/// </summary>
	private bool bIsFade					= false;

	//コロシアムオープン確認------------------------------------------------
	[SerializeField]
	private GameObject IconColosseumClose		= null;	//バツマーク付きクローズアイコン
	[SerializeField]
	private GameObject IconColosseumOpen		= null;	//オープンアイコン
	[SerializeField]
	private GameObject IconColosseumComingSoon	= null;	//Coming Soon アイコン
	[SerializeField]
	private GameObject TextColosseumOpen		= null;	//オープンテキスト

	void Awake()
	{
		NaviIconParam = new WorldTopNaviIconParam[NaviIcon.Length];
		NaviIconSprite = new exSprite[NaviIcon.Length];
		for( int i=0; i<NaviIcon.Length; ++i )
		{
			WorldTopNaviIconParam NewIconParam = new WorldTopNaviIconParam();

			// The resting point is the icon's world-space offset from BaseObj; FadeIn later uses
			// it as a local x/y target.
			NewIconParam.FadeInTargetPoint = (NaviIcon[i].transform.position - BaseObj.transform.position);
			// The start point is BaseObj's world position with the icon's own z, so every icon
			// begins at the base without changing its depth.
			NewIconParam.FadeInStartPoint = BaseObj.transform.position;
			NewIconParam.FadeInStartPoint.z = NaviIcon[i].transform.position.z;
			// Exit direction is rest minus start, normalized and stretched; e.g. rest (3,4,0)
			// minus start (0,0,0) is (3,4,0), normalized to (0.6,0.8,0), times 10000 gives
			// (6000,8000,0).
			NewIconParam.FadeOutTargetPoint = Vector3.Normalize(NewIconParam.FadeInTargetPoint - NewIconParam.FadeInStartPoint) * FadeOutTargetLength;

			NaviIconParam[i] = NewIconParam;

			NaviIconSprite[i] = NaviIcon[i].GetComponent<exSprite>();
		}


		// The recorded base is the mascot's world position with y lowered by
		// GUIMain.VerticalSpaceSize.
		MascotBasePosition = new Vector3(Mascot.transform.position.x,
		                                 Mascot.transform.position.y - GUIMain.VerticalSpaceSize,
		                                 Mascot.transform.position.z);
		MascotBaseLocalZ = Mascot.transform.localPosition.z;
	}

	void Start()
	{
	}

	void Update()
	{
		for( int i=0; i<NaviIcon.Length; ++i)
		{
			exSprite IconSprite = NaviIconSprite[i];
			if( null == IconSprite )
			{
				continue;
			}
			// Icon brightness follows its world x scale, clamped to 0.5–1, so shrunken icons are
			// drawn darker; e.g. lossyScale.x 0.25 gives grey 0.5, and 0.8 gives 0.8.
			float Offset = Mathf.Clamp(NaviIcon[i].transform.lossyScale.x * 1.0f, 0.5f, 1.0f);
			IconSprite.color = new Color(Offset, Offset, Offset, 255.0f);
		}
	}

	//-----------------------------------------------------------------
	// フェード.

	public void FadeIn()
	{
		// Set before any tween starts and cleared by FadeEnd when the first icon move completes;
		// with no icons nothing calls FadeEnd, so the barrier stays on and IsFade stays true.
		bIsFade = true;
		BarrierObje.SetActive( true );


		// アイコンにバッジ付加.
		UpdateBadge("SUB_FRIEND_BADGE_BASE", "SUB_FRIEND_BADGE_NUM", masterDataManager.Instance.userEtcData.myPageStatus.NumFriendApplicationForDisp);
		UpdateBadge("SUB_LIBRARY_BADGE_BASE", "SUB_LIBRARY_BADGE_NUM", masterDataManager.Instance.userEtcData.myPageStatus.NumAlbumPrizeForDisp);
		UpdateBadge("SUB_MONSTERSHAKE_BADGE_BASE", "SUB_MONSTERSHAKE_BADGE_NUM", masterDataManager.Instance.userEtcData.myPageStatus.NumShakePrizeForDisp);
		UpdateBadge("SUB_PROFILE_BADGE_BASE", "SUB_PROFILE_BADGE_NUM", masterDataManager.Instance.userEtcData.myPageStatus.NumProfileCommentForDisp);


		// 各アイコンのフェードイン.
		for( int i=0; i<NaviIconParam.Length; ++i)
		{
			GameObject IconObj = NaviIcon[i];
			WorldTopNaviIconParam IconParam = NaviIconParam[i];

			// The icon is snapped to its start position and scale before tweening, so every FadeIn
			// replays from the same state, wherever an earlier tween left it.
			IconObj.transform.position = IconParam.FadeInStartPoint;
			IconObj.transform.localScale = new Vector3( FadeInStartScale, FadeInStartScale, FadeInStartScale );

			// Only x and y are tweened, as local coordinates, so z keeps the value set just above;
			// on completion FadeEnd is sent to this object.
			iTween.MoveTo(  IconObj, iTween.Hash( "x", IconParam.FadeInTargetPoint.x, "y", IconParam.FadeInTargetPoint.y,
			                                      "time", FadeInTime, "islocal", true, "easetype", FadeInMoveEaseType,
			                                      "onComplete", "FadeEnd", "oncompleteparams", "1",
			                                      "onCompleteTarget", this.gameObject ) );

			iTween.ScaleTo( IconObj, iTween.Hash( "x", FadeInEndScale, "y", FadeInEndScale, "z", FadeInEndScale,
			                                      "time", FadeInTime, "islocal", false, "easetype", FadeInScaleEaseType ) );
		}


		//各属性.
		this.RotateObj.transform.rotation = Quaternion.Euler( new Vector3(0.0f, 0.0f, -FadeInRotation) );
		// The layer starts turned by -FadeInRotation about z and unwinds to zero over the icon
		// fade time; e.g. 60 starts it at -60 degrees.
		iTween.RotateTo( this.RotateObj, iTween.Hash( "x", 0.0f, "y", 0.0f, "z", 0.0f,
		                                              "time", FadeInTime, "delay", 0.0f,
		                                              "islocal", true, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear) );


		// マスコット移動.
		Mascot.transform.localPosition = new Vector3(Mascot.transform.localPosition.x,
		                                             Mascot.transform.localPosition.y,
		                                             MascotBaseLocalZ - 2000.0f );


		// 黒マスク.
		iTween.FadeTo( BlackMask,   iTween.Hash("alpha", 0.75f,
		                                        "time", 0.25f,
		                                        "easetype", iTween.EaseType.linear) );

		// コロシアムのアイコンは今週開かない場合は表示を変える.
		IconColosseumOpen.SetActive( false );
		// Every colosseum indicator is cleared first, so the branches below leave exactly one icon
		// active, plus the text in the released OPEN_RANKING case.
		IconColosseumClose.SetActive( false );
		IconColosseumComingSoon.SetActive( false );
		TextColosseumOpen.SetActive( false );
		// If released: NONE shows Coming Soon, OPEN_RANKING shows the open icon with text, and any
		// other status shows the open icon. If not released: NONE shows Coming Soon, and anything
		// else shows the closed icon.
		if(masterDataManager.Instance.IsBattleColosseumReleased)
		{
			//今週は未開催
			if(masterDataManager.Instance.colosseumQuestData.leagueHeader.OpenStatus == ColosseumLeagueHeader.OPEN_STATUS.NONE)
			{
				IconColosseumComingSoon.SetActive( true );
			}
			else if(masterDataManager.Instance.colosseumQuestData.leagueHeader.OpenStatus == ColosseumLeagueHeader.OPEN_STATUS.OPEN)
			{
				IconColosseumOpen.SetActive( true );
			}
			else if(masterDataManager.Instance.colosseumQuestData.leagueHeader.OpenStatus == ColosseumLeagueHeader.OPEN_STATUS.OPEN_RANKING)
			{
				IconColosseumOpen.SetActive( true );
				TextColosseumOpen.SetActive( true );
			}
			else
			{
				IconColosseumOpen.SetActive( true );
			}
		}
		else
		{
			if(masterDataManager.Instance.colosseumQuestData.leagueHeader.OpenStatus == ColosseumLeagueHeader.OPEN_STATUS.NONE)
			{
				IconColosseumComingSoon.SetActive( true );
			}
			else
			{
				IconColosseumClose.SetActive( true );
			}
		}
		// コロシアム標的数
		UpdateBadge("SUB_COLOSSEUM_BADGE_BASE", "SUB_COLOSSEUM_BADGE_NUM", masterDataManager.Instance.userEtcData.GetNewColosseumDefenseNum().ToString());
		// The colosseum badge set just above stays visible only while released and in
		// OPEN_RANKING; otherwise its base is hidden again, and if UpdateBadge already hid it,
		// Find returns null and nothing happens.
		if(masterDataManager.Instance.IsBattleColosseumReleased
		   && masterDataManager.Instance.colosseumQuestData.leagueHeader.OpenStatus == ColosseumLeagueHeader.OPEN_STATUS.OPEN_RANKING)
		{
			//ランキング解放中ならオープンのアイコンを表示
		}
		else
		{
			//開催告知中なら入れないのでバッジは表示しない（cs更新確認直後のみ表示）
			GameObject GameBadgeBase = GameObject.Find("SUB_COLOSSEUM_BADGE_BASE");
			if( null != GameBadgeBase )
			{
				GameBadgeBase.SetActive(false);
			}
		}
	}

	public void FadeOut( bool InNextScene )
	{
		bIsFade = true;

		BarrierObje.SetActive( true );

		// 各アイコンのフェードアウト.
		for( int i=0; i<NaviIconParam.Length; ++i)
		{
			GameObject IconObj = NaviIcon[i];
			WorldTopNaviIconParam IconParam = NaviIconParam[i];
			
			// Unlike FadeIn, nothing is reset first: icons move from wherever they are now to
			// their exit points, and each completion again calls FadeEnd.
			iTween.MoveTo(  IconObj, iTween.Hash( "x", IconParam.FadeOutTargetPoint.x, "y", IconParam.FadeOutTargetPoint.y,
			                                      "time", FadeOutTime, "islocal", true, "easetype", FadeOutMoveEaseType,
			                                      "onComplete", "FadeEnd", "oncompleteparams", "1",
			                                      "onCompleteTarget", this.gameObject) );
			
			iTween.ScaleTo( IconObj, iTween.Hash( "x", FadeOutEndScale, "y", FadeOutEndScale, "z", FadeOutEndScale,
			                                      "time", FadeOutTime, "islocal", false, "easetype", FadeOutScaleEaseType ) );
		}
		
		//各属性.
		iTween.RotateTo( this.RotateObj, iTween.Hash( "z", FadeOutRotation,
		                                              "time", FadeOutTime, "delay", 0.0f,
		                                              "islocal", true, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear) );


		// マスコット移動.
		if(InNextScene)
		{
			// When moving to another scene, the mascot slides to MascotSlideOutTarget's local
			// position, shifted 2000 in z as in FadeIn, and the mask stays dark; otherwise the
			// mask fades back to transparent and the mascot stays where it is.
			iTween.MoveTo( Mascot,  iTween.Hash( "x", MascotSlideOutTarget.transform.localPosition.x,
			                                     "y", MascotSlideOutTarget.transform.localPosition.y,
			                                     "z", MascotSlideOutTarget.transform.localPosition.z - 2000.0f,
			                                     "time", MascotSlideOutTime, "islocal", true, "easetype", MascotSlideOutEaseType) );
		}
		else
		{
			// 黒マスク.
			iTween.FadeTo( BlackMask,   iTween.Hash("alpha", 0.0f,
			                                        "time", 0.75f,
			                                        "easetype", iTween.EaseType.linear) );
		}
	}

	/// <summary>
	/// True from the start of a fade until the first icon move completes.
	/// </summary>
	public bool IsFade()
	{
		return bIsFade;
	}

	/// <summary>
	/// iTween calls this by name through onComplete, once per icon move; later calls repeat the
	/// same two assignments.
	/// </summary>
	private void FadeEnd()
	{
		BarrierObje.SetActive( false );
		bIsFade = false;
	}

	// バッジ更新.
	private void UpdateBadge( string InBadgeBase, string InBadgeName, string InBadgeNum )
	{
		GameObject GameBadgeBase = null;
		// A cache miss, or a cached object Unity reports as null, leads to a fresh Find; only a
		// found object is stored.
		if( !BadgeBaseObj.TryGetValue(InBadgeBase, out GameBadgeBase) || null == GameBadgeBase )
		{
			GameBadgeBase = GameObject.Find(InBadgeBase);
			if( null != GameBadgeBase )
			{
				BadgeBaseObj[InBadgeBase] = GameBadgeBase;
			}
		}
		// An empty string or "0" hides the badge and stops here; any other string, e.g. "12",
		// shows the badge and is written as its text.
		if(InBadgeNum == string.Empty || InBadgeNum == "0")
		{
			// 通知数0ならバッジを消す.
			if( null != GameBadgeBase )
			{
				GameBadgeBase.SetActive(false);
			}
			return;
		}

		// GameObject.Find only finds active objects, so a badge base hidden earlier is kept and
		// shown again before its number is looked up.
		if( null != GameBadgeBase )
		{
			GameBadgeBase.SetActive(true);
		}
		// The number object is looked up on every call; if it is not found, the base stays shown
		// and no text is written.
		GameObject FoundObject = GameObject.Find(InBadgeName);
		if(null == FoundObject)
		{
			return;
		}
		GameStringsFont FoundText = FoundObject.gameObject.GetComponent<GameStringsFont>();
		FoundText.text = InBadgeNum;
	}
}
