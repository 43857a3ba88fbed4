/*
 * Shows one row of the endless dungeon ranking list. Assigning Data redraws the row with the name,
 * leader icon, level, score and rank. Awake caches the child widgets by name once, and InitChild
 * adds nothing of its own. When UseSlideEfc is on, ShowGUI parks the row off to the right, queues
 * a spring move back into place and disables the parent panel's scrolling. Update starts that
 * tween once the ranking window reports open, and ScrollEnableCallBack re-enables scrolling when
 * the tween ends. OnClicked opens the team view dialog for this entry.
 */
using UnityEngine;

public class GUIListPartsEndlessDungeonRanking : GUIListPart
{
	
	private DungeonEndlessRankingListItem data;
	
	private exSprite		spBase;
	
	private GameStringsFont	gsfName;
	
	private GameObject		goMRoot;
	private GameObject		goMICON;
	
	private exSpriteFont	spfLevel;
	private exSpriteFont	spfScore;
	
	private exSprite		spRankIcon;
	private GameObject		goRank;
	private GameStringsFont	gsfRank;
	
	private exSprite		spBackLight;
	
	private GameObject		goBlockBorder;

	public DungeonEndlessRankingListItem Data
	{
		get { return data; }
		set { data = value; ShowGUI(); }
	}

	private	bool			useSlideEfc = false;

	public bool UseSlideEfc
	{
		set { this.useSlideEfc = value; }
		get { return this.useSlideEfc; }
	}
	
	/// <summary>
	/// isPlayedSlideEfc stops the slide tween from starting more than once for a row. isEndSlideEfc
	/// becomes true when the tween calls ScrollEnableCallBack, and IsEndSlideEfc reports it.
	/// </summary>
	private	iTweenEx		twSlideEfc;
	private	bool			isPlayedSlideEfc = false;
	private	bool			isEndSlideEfc = false;
	
	/// <summary>
	/// Bounds and duration of the back-light pulse: the alpha fades from 1.0 to 0.5 over 0.5
	/// seconds and then back.
	/// </summary>
	private	float			backLightAlphaHigh = 1.0f;
	private	float			backLightAlphaLow  = 0.5f;
	private	float			backLightTime = 0.5f;
	
	/// <summary>
	/// At 0 the pulse waits for the high alpha before fading down. At 1 it waits for the low alpha
	/// before fading up.
	/// </summary>
	private	int				BackLightSeq = 0;

	private Vector2			nowPostion;
	private Vector2			beganPostion;

	protected override void Awake()
	{
		base.Awake();
		
		spBase = base.gameObject.GetComponent<exSprite>();

		twSlideEfc = base.gameObject.GetComponent<iTweenEx>();
		
		// Only direct children are searched, plus the children of EM_MONSTER_ROOT when looking for
		// MONSTER_ICON. The checks are separate ifs rather than else-if, so a later child with the
		// same name overwrites the earlier one.
		foreach(Transform tran in base.transform)
		{
			if( tran.name == "DF_NAME" )
			{
				gsfName = tran.gameObject.GetComponent<GameStringsFont>();
			}
			
			if( tran.name == "EM_MONSTER_ROOT" )
			{
				goMRoot = tran.gameObject;
				
				foreach(Transform t in tran)
				{
					if( t.name == "MONSTER_ICON" )
					{
						goMICON = t.gameObject;
					}
				}
			}
			
			if( tran.name == "SPF_LEVEL" )
			{
				spfLevel = tran.gameObject.GetComponent<exSpriteFont>();
			}
			
			if( tran.name == "SPF_SCORE" )
			{
				spfScore = tran.gameObject.GetComponent<exSpriteFont>();
			}
			
			if( tran.name == "SPR_RANK_ICON" )
			{
				spRankIcon = tran.gameObject.GetComponent<exSprite>();
			}
			
			if( tran.name == "SPF_RANK" )
			{
				goRank = tran.gameObject;
				gsfRank = tran.gameObject.GetComponent<GameStringsFont>();
			}
			if( tran.name == "BlockBorder" )
			{
				goBlockBorder = tran.gameObject;
			}
		}
	}
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}
	
	public bool IsEndSlideEfc()
	{
		return isEndSlideEfc;
	}
	
	private void UpdateSlideEfc()
	{
		// Runs every frame from Update. The tween waits until the ranking window reports that it
		// is open, so rows drawn before then stay parked to the right.
		if( UseSlideEfc && twSlideEfc != null )
		{
			if( CMDGameRanking.IsWindowOpened() == true )
			{
				if( isPlayedSlideEfc == false )
				{
					twSlideEfc.Play(base.gameObject);
					isPlayedSlideEfc = true;
				}
			}
		}
	}
	
	private void ScrollEnableCallBack( GameObject go )
	{
		isEndSlideEfc = true;
		
		GUISLPanelGameRanking panel =  base.transform.parent.gameObject.GetComponent<GUISLPanelGameRanking>();
		if( panel != null )
		{	
			// Scrolling returns only when the panel's locate range spans more than 1 unit, so a
			// list that fits without scrolling stays fixed. For example, min 0 and max 0.5 keeps
			// scrolling disabled.
			if( Mathf.Abs(panel.maxLocate - panel.minLocate) > 1 )
			{
				panel.EnableScroll = true;
			}
		}
	}
	
	private void UpdateBackLight()
	{
		if( UseSlideEfc )
		{
			if( isPlayedSlideEfc == true && spBackLight != null )
			{
				// Each branch starts a fade only when the alpha equals that branch's starting
				// value, and then flips BackLightSeq. This makes the fades alternate down and up
				// instead of stacking.
				switch( BackLightSeq )
				{
				case 0:
				{
					// spBackLight is never assigned in this class, so this path is skipped
					// unless it is set elsewhere.
					if( spBackLight.color.a == backLightAlphaHigh )
					{
						iTween.ValueTo( base.gameObject, iTween.Hash("from", backLightAlphaHigh,
						                                             "to", backLightAlphaLow,
						                                             "time", backLightTime,
						                                             "onupdate", "BarrierUpdateA"
						                                             ));
						BackLightSeq = 1;
					}
				}
					break;
				case 1:
				{
					if( spBackLight.color.a == backLightAlphaLow )
					{
						iTween.ValueTo( base.gameObject, iTween.Hash("from", backLightAlphaLow,
						                                             "to", backLightAlphaHigh,
						                                             "time", backLightTime,
						                                             "onupdate", "BarrierUpdateA"
						                                             ));
						BackLightSeq = 0;
					}
				}
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Receives each interpolated value from iTween through the onupdate callback named in
	/// UpdateBackLight. It writes the value into the sprite's alpha and leaves the RGB channels
	/// unchanged.
	/// </summary>
	private void BarrierUpdateA(float value)
	{
		Color cl = spBackLight.color;
		cl.a = value;
		spBackLight.color = cl;
	}
	
	public override void ShowGUI()
	{
		base.ShowGUI();

		// The BlockBorder child found in Awake is switched on at every redraw.
		goBlockBorder.SetActive(true);
		
		if(UseSlideEfc && twSlideEfc != null)
		{
			Vector3 pos = base.gameObject.transform.localPosition;
			// The row first moves to x 680, so the spring move to x -8 over 0.4 seconds slides it
			// in from the right.
			pos.x = 680.0f;
			base.gameObject.transform.localPosition = pos;
			
			twSlideEfc.Clear();
			twSlideEfc.Add( iTween.Hash("x", -8.0f, "time", 0.4, "easeType", "spring"),	iTweenEx.iTweenType.MoveTo );

			// The callback runs when the tween finishes and re-enables the scrolling that is
			// switched off just below, so the list does not scroll while rows are still sliding
			// in.
			twSlideEfc.CallBack = ScrollEnableCallBack;
			
			GUISLPanelGameRanking panel =  base.transform.parent.gameObject.GetComponent<GUISLPanelGameRanking>();
			if( panel != null )
			{	
				panel.EnableScroll = false;
			}
		}
		
		if( gsfName != null )
		{
			gsfName.text = data.UserName;
		}
		
		if( goMICON != null )
		{
			exSprite sp = goMICON.GetComponent<exSprite>();
			if( sp != null )
			{				
				// The icon sprite is sized to 90 percent of the leader texture; for example, a 100
				// by 100 texture gives a 90 by 90 sprite. If no texture comes back, the size is
				// left unchanged.
				Texture tmpTexture = MonsterManager.SetMonsterIconTexture(goMICON.renderer.material,
				                                                          data.LeaderMonsterId);				
				if( tmpTexture != null )
				{
					sp.width = tmpTexture.width*0.9f;
					sp.height = tmpTexture.height*0.9f;
				}
			}
		}
		
		if( spfLevel != null )
		{
			spfLevel.text = data.Level.ToString();
		}
		
		if( spfScore != null )
		{
			// The "#,0" format groups thousands and shows no decimals, so 1234567 becomes
			// 1,234,567.
			spfScore.text = data.Score.ToString("#,0");
		}
		
		if( spRankIcon != null )
		{
			string RankIcon = string.Empty;
			// Ranks 1 to 3 get their own icon and frame. Every other rank keeps the default frame
			// and an empty icon name, which picks the text branch below.
			string FlamePartsName = "GameRanking01_quest_ranking_panel_no4";
			
			switch(data.Rank)
			{
			case 1:
				RankIcon = "GameRanking01_quest_rank_1";
				FlamePartsName = "GameRanking01_quest_ranking_panel_no1";
				break;
			case 2:
				RankIcon = "GameRanking01_quest_rank_2";
				FlamePartsName = "GameRanking01_quest_ranking_panel_no2";
				break;
			case 3:
				RankIcon = "GameRanking01_quest_rank_3";
				FlamePartsName = "GameRanking01_quest_ranking_panel_no3";
				break;
			}
			
			if( RankIcon == string.Empty )
			{
				// With the icon cleared, the rank number text stands in for it. The text is moved
				// to z -5 for its drawing depth.
				spRankIcon.Clear();
				
				if( gsfRank != null )
				{
					gsfRank.text = data.Rank.ToString();
					
					// 文字の奥行き調整.
					Vector3 pos = goRank.transform.localPosition;
					pos.z = -5.0f;
					goRank.transform.localPosition = pos;
				}
			}
			else
			{
				Ex2DUtil.ChangeSpriteExSprite(spRankIcon, RankIcon);
			}
			
			if( spBase != null )
			{
				Ex2DUtil.ChangeSpriteExSprite(spBase, FlamePartsName);
			}
		}
	}
	
	// タッチイベント.
	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if (!activeCollider) {	return; }
		nowPostion = pos;
		beganPostion = pos;
		base.OnTouchBegan(touch, pos);
	}
	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{ 
		if (!activeCollider) { return; }
		nowPostion = pos;
		base.OnTouchMoved(touch, pos);
	}

	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if (!activeCollider) { return; }
		nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);

		Vector2 diffPos = beganPostion - pos;
		float distance = diffPos.magnitude;

		if( distance < 20f )
		{
		}
	}

	/// <summary>
	/// Calls both per-frame steps. Each one returns at once unless UseSlideEfc is on.
	/// </summary>
	protected override void Update()
	{
		base.Update();
		
		UpdateSlideEfc();
		UpdateBackLight();	
	}
	
	protected override void OnDestroy() {
		base.OnDestroy();
	}

	private void OnClicked()
	{
		// The dialog is found under the same name it was shown with, and it receives this row's
		// ranking entry if the object carries a GUIDialogEndlesDungeonTeamView.
		GUIMain.ShowCommonDialog(null, "EndlesDungeonTeamViewDialog", true);
		
		GUIDialogEndlesDungeonTeamView dialog
			= GameObject.Find ("EndlesDungeonTeamViewDialog").GetComponent<GUIDialogEndlesDungeonTeamView>();
		
		if(dialog != null)
		{
			dialog.RankingData = data;
		}
	}
}
