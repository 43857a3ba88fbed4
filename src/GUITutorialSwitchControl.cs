/*
 * Builds a horizontally paged tutorial panel from a list of page descriptions.
 * GUISelectPanelTUTO.AllBuild creates one GUIListPartsTUTO per page, and assigning each part's
 * TPData triggers ShowGUI, which loads the page image, scales it to 574 wide and works out the
 * extra height the page needs. The panel then copies those extra heights from the parts, and
 * AdjustWin grows the base window and lifts the title and close button to match. Each frame the
 * panel pins the base window at x 0 and re-places its left and right DrawClip edges from its
 * current scale. The close button only raises the Closed flag.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// One tutorial page: the image name loaded from Images/Tutorial, and whether the page adds 32
/// units of extra height (AddBorderPI) to the window.
/// </summary>
public class TutorialPageData
{
	// 画像ファイル名
	public string	pngName		= "";
	
	// 前ページの空くノ幅
	public bool		havePISpace	= false;
}

public class GUIListPartsTUTO : GUIListPartBS
{
	private TutorialPageData	tpdata	= null;
	
	/// <summary>
	/// The setter calls ShowGUI at once, so assigning page data loads and sizes the texture
	/// straight away. ShowGUI reads TPData.pngName, so TPData must be set before ShowGUI runs.
	/// </summary>
	public TutorialPageData TPData
	{
		get {
			return	tpdata;
		}
		set {
			tpdata = value;
			ShowGUI();
		}
	}
	
	// テクスチャサイズ
	private exSprite			sprExplain;
	private	float				addBorder	= 0f;
	private	float				addBorderPI	= 0f;
	private	Vector2				nowPostion	= Vector2.zero;
	private	Vector2				beganPostion= Vector2.zero;
	
	protected override void Awake()
	{
		base.Awake();
		
		// ChangeSprite resizes this exSprite, so it must sit on the same GameObject as the part.
		sprExplain = gameObject.GetComponent<exSprite>();
	}
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}
	
	public float AddBorder
	{
		get {return 	addBorder;}
		set {addBorder	= value;}
	}
	public float AddBorderPI
	{
		get {return	addBorderPI;}
		set {addBorderPI = value;}
	}
	
	// ダイアログ画像の切り替え。画像を大きくして、ボーダー幅を修正
	//----------------------------------------------------------------------
	public void ChangeSprite(string sprName)
	{
		string	fname	= "Images/Tutorial/" + sprName;
		Texture sprTex	= AssetManager.LoadTexture( fname, 1, 1, TextureFormat.RGBA4444, false, false) as Texture;
		// AddBorder is reset before loading, so a missing texture leaves it at 0 but keeps the
		// previous AddBorderPI.
		AddBorder = 0f;
		if( sprTex != null)
		{
			gameObject.renderer.material.mainTexture = sprTex;
			
			float	sw	= sprTex.width;
			float	sh	= sprTex.height;
			// Keeps the texture's aspect at a fixed width of 574. For example, a 512x1024 texture
			// gives aspect 2 and height 1148, so AddBorder is 1148 - 400 = 748. A 1024x512 texture
			// gives height 287 and AddBorder -113, which shrinks the window.
			float	aspect	= sh / sw;
			sw = 574;
			sh = 574 * aspect;
			sprExplain.width	= sw;
			sprExplain.height	= sh;
			
			AddBorder	= sprExplain.height - 400f;
			if(TPData.havePISpace){
				AddBorderPI	= 32f;
			} else {
				AddBorderPI	= 0f;
			}
		}
	}
	
	public override void ShowGUI()
	{
		base.ShowGUI();
		
		// An empty pngName skips the load, so the sprite size and border values stay as they were.
		if(TPData.pngName != string.Empty)
		{
			ChangeSprite(TPData.pngName);
		}
	}
	
	//---------------------------------------------------------------
	// Description	: タッチイベント処理
	// Parameters	: t - タッチデータ
	//				: pos - 座標
	// Return Value	: 無し
	//---------------------------------------------------------------
	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		// While the collider is inactive, touches are dropped here and never reach the base
		// handler.
		if ( !activeCollider )
		{
			return;
		}
		nowPostion	= pos;
		beganPostion= pos;
		base.OnTouchBegan(touch, pos);
	}
	
	//---------------------------------------------------------------
	// Description	: タッチイベント処理
	// Parameters	: t - タッチデータ
	//				: pos - 座標
	// Return Value	: 無し
	//---------------------------------------------------------------
	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if ( !activeCollider )
		{
			return;
		}
		nowPostion	= pos;
		base.OnTouchMoved(touch, pos);
	}
	 
	//---------------------------------------------------------------
	// Description	: タッチイベント処理
	// Parameters	: t - タッチデータ
	//				: pos - 座標
	//    			: flag - 無効かどうか
	// Return Value	: 無し
	//---------------------------------------------------------------
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if ( !activeCollider )
		{
			return;
		}
		nowPostion	= pos;
		base.OnTouchEnded(touch, pos, flag);
	}
	
	//----------------------------------------------------------
	//
	//   更新
	//
	protected override void Update()
	{
		base.Update();
	}
	
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}


/// <summary>
/// Paged panel that hosts the tutorial pages. It finds its window parts by name in Awake, and
/// AllBuild lays out the pages and resizes the window.
/// </summary>
public class GUISelectPanelTUTO : GUISelectPanelBSPartsLR
{
	// 親スプライトの制御用
	private	GameObject		goBaseWin	= null;
	private exSpriteBorder	spbBaseWin	= null;
	private GameObject		goTitle		= null;
	private GameStringsFont	gsfTitle	= null;
	private GameObject		goBtnClose	= null;
	private exSprite		spBtnClose	= null;
	private GameObject		goLucky		= null;
	
	// 用紙の大きさとか、ボーダーの制御
	private	float	addBorder	= 0f;
	private	float	addBorderPI	= 0f;
	
	// 用紙の大きさとか、ボーダーの制御
	public	float	AddBorder()		{return	addBorder;}
	public	float	AddBorderPI()	{return addBorderPI;}
	
	// スワイプを抑制するためのジョーを作る
	GameObject	goRIClip	= null;
	DrawClip	csRIClip	= null;
	GameObject	goLEClip	= null;
	DrawClip	csLEClip	= null;
	
	// 閉じられた。要求をされた
	public	bool	closed = false;
	
	//----------------------------------------------------------
	//
	//   起動
	//
	protected override void Awake()
	{
		base.Awake();

		// Only direct children of BASE_WIN are searched for TITLE_TEXT, BtnClose and SPR_LUCKY.
		// SPR_LUCKY may be absent, which is why ActiveLucky checks it for null.
		foreach( Transform tfWin in transform)
		{
			if( tfWin.name == "BASE_WIN")
			{
				goBaseWin	= tfWin.gameObject;
				spbBaseWin	= goBaseWin.GetComponent<exSpriteBorder>();
				
				foreach( Transform tfCh in goBaseWin.transform)
				{
					if( tfCh.name == "TITLE_TEXT")
					{
						goTitle	= tfCh.gameObject;
						gsfTitle= goTitle.GetComponent<GameStringsFont>();
					}
					if( tfCh.name == "BtnClose")
					{
						goBtnClose	= tfCh.gameObject;
						spBtnClose	= goBtnClose.GetComponent<exSprite>();
					}
					if( tfCh.name == "SPR_LUCKY")
					{
						goLucky	= tfCh.gameObject;
					}
				}
			}
		}
		
		Util.SetX(goBaseWin.transform,0f);
		horizontalBorder = 20f;
		horizontalMargin = 32f;
		
		// ジョーのインスタンスを作る
		goRIClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", gameObject);
		csRIClip = goRIClip.GetComponent<DrawClip>();
		
		goLEClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", gameObject);
		csLEClip = goLEClip.GetComponent<DrawClip>();
		
		UpdateClip();
		

		arrowOffestX = 302f;
	}
	
	//----------------------------------------------------------
	//
	//   大きさの変化を修正
	//
	private void UpdateClip()
	{
		// 左右のジョーの位置を決定する
		csRIClip.SetUpUDRLParam(DrawClip.STATE.CLIP_RI, 284f*gameObject.transform.localScale.x, gameObject.transform.position.z, 18f);
		csLEClip.SetUpUDRLParam(DrawClip.STATE.CLIP_LE,-282f*gameObject.transform.localScale.x, gameObject.transform.position.z, 18f);
	}
	
	//---------------------------------------
	//
	//  タイトルを表示する
	//
	public void SetTitle(string txt)
	{
		gsfTitle.text	= txt;
	}
	
	//---------------------------------------
	//
	//  Lackyを表示する
	//
	public void ActiveLucky(bool flg)
	{
		if( goLucky != null)
		{
			goLucky.SetActive(flg);
		}
	}
	
	//---------------------------------------------------------------
	//
	// 現在選択しているインデックス
	//
	public int GetSelectedIDX()
	{
		int	retV	= 0;
		retV = GetSelectedIdx();
		
		return retV;
	}
	
	//----------------------------------------------------------
	//
	//   更新
	//
	protected override void Update()
	{
		base.Update();
		
		// Pins the base window back to x 0 every frame after the base update.
		Util.SetX(goBaseWin.transform,0f);
		UpdateClip();
	}
	
	//----------------------------------------------------------
	//
	//
	protected override void PageSE()
	{
	}

	//----------------------------------------------------------
	//
	//  BaseのWindowの大きさを変化させる
	private void AdjustWin()
	{
		// Adds both borders to the window height and moves the close button and title up by half
		// of that. For example, addBorder 748 and addBorderPI 32 add 780 to the height and 390 to
		// each y. Each call adds again, so the growth builds up over repeated calls.
		spbBaseWin.height += addBorder + addBorderPI;

		// ボタンの位置を再設定
		Vector3	locV			= goBtnClose.transform.localPosition;
		locV.y	+= addBorder/2f + addBorderPI/ 2f;
		goBtnClose.transform.localPosition = locV;

		// タイトルの位置を再設定
		locV			= goTitle.transform.localPosition;
		locV.y	+= addBorder/2f + addBorderPI/ 2f;
		goTitle.transform.localPosition = locV;
	}
	
	
	public void AllBuild(List<TutorialPageData> tpdL)
	{
		// InitBuid runs before partsCount is set and any part is added.
		InitBuid();
		
		partsCount = tpdL.Count;
		// 選択するセレクト画面が、存在しているのかを見てみる
		if( selectCollider != null)
		{
			// かさかさ画像の隙間を考える
			float	bw = selectCollider.width + horizontalMargin;
			
			float	bwSA=  partsCount * bw + horizontalBorder*2f;
			
			// スタートの位置を計算する
			// 画面の中心を為に、Partsの大きさを考えて半分にして考える
			float	xS = bwSA/2f - horizontalBorder - (bw)/2f;
			float	zS = -5;
			
			// 作る数を決めておく
			int 	idx = 0;
			
			// The list is walked backwards, so the last page is created first at the rightmost x,
			// and page 0 ends up leftmost.
			for( int cnt = tpdL.Count-1; cnt >= 0; cnt --)
			{
				GameObject go = AddBuidPart();
				go.name = tpdL[cnt].pngName + " (" + idx.ToString() + ")";
				
				// 位置を決める
				go.transform.localPosition	= new Vector3(xS,addBorderPI/2f,zS);
				GUIListPartsTUTO	pca = go.GetComponent<GUIListPartsTUTO>();
				if( pca != null)
				{
					pca.TPData = tpdL[cnt];
					// These are overwritten on each pass, so after the loop they hold the values
					// from tpdL[0], the last part built.
					addBorder	  = pca.AddBorder;
					addBorderPI   = pca.AddBorderPI;
				}
				
				// 左側
				xS -= (bw);
				
				idx++;
			}
			
			// ドラッグのwidthを入れておく
			width = bwSA;
			
			// 最大値と最小値を設定しておく
			InitMinMaxLocation();
			selectLoc	= GetLocationByIdxRev(0);
		}
		
		// This runs even when selectCollider is null and no parts were built, so the window is
		// still adjusted with the current border values.
		Util.SetX(goBaseWin.transform,0f);
		UpdateClip();
		AdjustWin();
	}
	
	//-------------------
	//
	//   閉じられた
	//
	public bool Closed
	{
		get {return closed;}
		set {closed=value;}
	}
	
	/// <summary>
	/// Plays the cancel sound and only sets the flag; nothing here hides or destroys the panel.
	/// </summary>
	private void OnClickedClose()
	{
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_CANCEL,false,false,3);

		Closed	= true;
	}
}
