/*
 * Drives the favorite-users screen. Awake builds two DrawClip masks and finds the trash buttons
 * and the empty-list notice among direct children. ShowGUI then positions the clips, rebuilds the
 * list view through SetCommonUI and sets trash mode to off. Update shows the empty-list notice
 * whenever the shared static profile data holds no favorites. A sort dialog passes a choice to
 * SetSort, which reorders that profile array in place and rebuilds the view's select panel.
 * Deleting a favorite goes through a confirmation dialog and then an API request, and the success
 * handler reruns ShowGUI.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class GUIUserFave : GUIScreenMultiView
{
	/// <summary>
	/// Set in Awake before base.Awake runs; Request_DelFave reaches the dialog methods through it.
	/// </summary>
	public static GUIUserFave	instance;
	
	/// <summary>
	/// Both clip objects are loaded from the same prefab; ShowPage makes this one the upper clip
	/// and csDWClip the lower one.
	/// </summary>
	GameObject	goUPClip;
	DrawClip	csUPClip;
	
	GameObject	goDWClip;
	DrawClip	csDWClip;

	public GUIViewUserFave	pViewFave;
	
	public GameStringsFont	pSortText;

	GameObject 				m_pButtonTrashOn;
	GameObject 				m_pButtonTrashOff;	

	int						sortId;

	GameObject				m_pNoCommnent;
	
	protected override void Awake()
	{
		instance = this;
		
		base.Awake();
		
		goUPClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip",this.gameObject);
		csUPClip = goUPClip.GetComponent<DrawClip>();
		goDWClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip",this.gameObject);
		csDWClip = goDWClip.GetComponent<DrawClip>();
		

		// Only direct children are scanned, and UserBottom must contain both delete buttons, since
		// FindChild's result is dereferenced without a check.
		foreach( Transform tr in this.transform )
		{
			if(tr.name == "UserBottom")
			{
				m_pButtonTrashOn = tr.FindChild("But_delete").gameObject;
				m_pButtonTrashOff = tr.FindChild("But_delete2").gameObject;				
			}
			if(tr.name == "NoComment")
			{
				m_pNoCommnent = tr.gameObject;
			}
		}
	}

	protected override void Start()
	{
		base.Start();
		InputAssist.InitKeyBoard("");
	}

	protected override void Update()
	{
		base.Update();

		// The notice is hidden and then reshown every frame, so it follows the favorites count
		// without any extra state.
		m_pNoCommnent.SetActive(false);

		if( s_ProfileData.favoriteUserListItems.Length <= 0 )
		{
			m_pNoCommnent.SetActive(true);
		}
	}

	// タブ処理
	void ActionTab(GameObject go)
	{
	}

	void SetCommonUI()
	{		
		// Replaces the static profile with the master data manager's copy, which Update, SetSort
		// and the delete flow then read.
		s_ProfileData = masterDataManager.Instance.profileData;
		
		GameObject go;
		
		// The old view is destroyed before a new one is loaded, so each ShowGUI leaves a single
		// view; when UIUserFave is not loaded, pViewFave keeps its earlier value.
		if(GUIManager.IsLoadedGUI("UIUserFave"))
		{
			Debug.Log("UI UserFave Created!!");
			if(pViewFave != null)
			{
				Destroy(pViewFave.gameObject);
			}
			go = GUIManager.LoadCommonGUI("UserFave/ViewUserFave",this.gameObject);
			pViewFave = go.GetComponent<GUIViewUserFave>();
		}
	}
	
	public override void ShowGUI()
	{
		GUIFaceIndicator.ShowReturnButton();
		base.ShowGUI();
		GUIFaceIndicator.instance.HideLocatorTop(false);

		ShowPage();
	}

	public override void HideGUI()
	{
		base.HideGUI();
	}

	void ShowPage()
	{
		// Clip edges shift by GUIMain.VerticalSpaceSize; with a value of 0, the upper clip sits at
		// 305.8 and the lower clip at -313.3.
		csUPClip.SetUpUDRLParam( DrawClip.STATE.CLIP_UP, (305.8f + GUIMain.VerticalSpaceSize), -4, 30 );
		csDWClip.SetUpUDRLParam( DrawClip.STATE.CLIP_DW, (-(313.3f) + GUIMain.VerticalSpaceSize), -4, 30 );
		Vector3 pos = new Vector3(1.0f,2.0f,1.0f);
		csUPClip.transform.localScale = pos;
		Util.SetLocalZ( csUPClip.transform, 12 );
		Util.SetLocalZ( csDWClip.transform, 12 );

		// SetCommonUI has to run before Button_TrashOff, because that method calls
		// pViewFave.GetSelectPanel.
		SetCommonUI();

		Button_TrashOff();
	}

    /// <summary>
    /// Entering trash mode hides the trash-on button, shows the trash-off button and switches the
    /// select panel, if there is one; Button_TrashOff reverses each step.
    /// </summary>
    public void Button_TrashOn( )
    {
		// 通知
		if( m_pButtonTrashOn )
		{
			m_pButtonTrashOn.SetActive(false);
		}
		if( m_pButtonTrashOff )
		{
			m_pButtonTrashOff.SetActive(true);
		}
		if( pViewFave.GetSelectPanel() != null ) 
		{
			pViewFave.GetSelectPanel().ModeTrashOn();
		}
	}

	public void Button_TrashOff()
	{
		// 通知
		if( m_pButtonTrashOn )
		{
			m_pButtonTrashOn.SetActive(true);
		}
		if( m_pButtonTrashOff )
		{
			m_pButtonTrashOff.SetActive(false);
		}
		if( pViewFave.GetSelectPanel() != null ) 
		{
			pViewFave.GetSelectPanel().ModeTrashOff();
		}
	}

	void SendSort(GUICollider col)
	{
		Debug.Log("Sort");		
		GUIMain.ShowCommonDialog(
			new Action<int>(x =>
			{
				Debug.Log("SendSort:" + x );		
				
				// A result of 0 means no choice; any other value goes to SetSort with reset set,
				// so the panel gets ResetBuild.
				if( x != 0 ) 
				{
					SetSort( x, true);
				}
			}), "UserFaveListSortDialog");
	}

	void SetSort(int sort, bool reset)
	{
		string sName = string.Empty;
		// The favorites are copied into a list so that List.Sort can order them, and are then
		// written back by index into the same array.
		ProfileFavoriteUserListItem[] bak_fave = s_ProfileData.favoriteUserListItems;
		List<ProfileFavoriteUserListItem> listSortFaves = new List<ProfileFavoriteUserListItem>();
		for( int i = 0 ; i < bak_fave.Length ; i++ )
		{
			listSortFaves.Add(bak_fave[i]);
		}

		switch (sort)
		{
		case 1:
			sName = "レベル";
			// Level sorts highest first because the comparison is rhs minus lhs; every other case
			// sorts ascending, so an Attack of 120 comes before 300.
			listSortFaves.Sort(delegate(ProfileFavoriteUserListItem lhs, ProfileFavoriteUserListItem rhs){	return rhs.Level - lhs.Level ;} );
			break;
		
		case 2:
			sName = "最終プレイ";
			listSortFaves.Sort(delegate(ProfileFavoriteUserListItem lhs, ProfileFavoriteUserListItem rhs){	return lhs.LoginTimeSort - rhs.LoginTimeSort ;}  );
			break;
		
		case 3:
			sName = "属性";
			// Attribute, race and rarity are fetched from the master monster params by the
			// leader's monster id on every comparison.
			listSortFaves.Sort(delegate(ProfileFavoriteUserListItem lhs, ProfileFavoriteUserListItem rhs){	return MonsterManager.GetMonsterParamByMID( lhs.LeaderMonster.MonsterId ).attr - MonsterManager.GetMonsterParamByMID( rhs.LeaderMonster.MonsterId ).attr ;}  );
			break;
		
		case 4:
			sName = "種族";
			listSortFaves.Sort(delegate(ProfileFavoriteUserListItem lhs, ProfileFavoriteUserListItem rhs){	return MonsterManager.GetMonsterParamByMID( lhs.LeaderMonster.MonsterId ).race - MonsterManager.GetMonsterParamByMID( rhs.LeaderMonster.MonsterId ).race ;}  );
			break;
		
		case 5:
			sName = "攻撃力";
			listSortFaves.Sort(delegate(ProfileFavoriteUserListItem lhs, ProfileFavoriteUserListItem rhs){	return lhs.LeaderMonster.Attack - rhs.LeaderMonster.Attack ;}  );
			break;
		
		case 6:
			sName = "魔法力";
			listSortFaves.Sort(delegate(ProfileFavoriteUserListItem lhs, ProfileFavoriteUserListItem rhs){	return lhs.LeaderMonster.Magic - rhs.LeaderMonster.Magic ;}  );
			break;
		
		case 7:
			sName = "HP";
			listSortFaves.Sort(delegate(ProfileFavoriteUserListItem lhs, ProfileFavoriteUserListItem rhs){	return lhs.LeaderMonster.Hp - rhs.LeaderMonster.Hp ;}  );
			break;
		
		case 8:
			sName = "コスト";
			listSortFaves.Sort(delegate(ProfileFavoriteUserListItem lhs, ProfileFavoriteUserListItem rhs){	return lhs.LeaderMonster.Cost - rhs.LeaderMonster.Cost ;}  );
			break;
		case 9:
			sName = "レアリティ";
			listSortFaves.Sort(delegate(ProfileFavoriteUserListItem lhs, ProfileFavoriteUserListItem rhs){	return MonsterManager.GetMonsterParamByMID( lhs.LeaderMonster.MonsterId ).rarity - MonsterManager.GetMonsterParamByMID( rhs.LeaderMonster.MonsterId ).rarity ;}  );
			break;
		// An unknown sort id returns early, leaving the array, the label and the view unchanged.
		default:
			sName = "default";
			return;
		}

		if( pSortText != null )
		{
			pSortText.text = sName;
		}
		for( int i = 0 ; i < bak_fave.Length ; i++ )
		{
			s_ProfileData.favoriteUserListItems[i] = listSortFaves[i];
		}
		Debug.Log("SerSort!!!!!!!!:" + reset );
		// initLocation is set on the panel before either rebuild; reset chooses ResetBuild, and
		// otherwise AllBuild runs.
		pViewFave.GetSelectPanel().initLocation = true;
		// リビルド
		if( reset )
		{
			pViewFave.GetSelectPanel().ResetBuild(s_ProfileData);
		}else
		{
			pViewFave.GetSelectPanel().AllBuild(s_ProfileData);
		}
		sortId = sort;
		listSortFaves.Clear();
	}

	public void Request_DelFave( GameObject obj, int sTargetUserId )
	{
		// The callback receives the pressed choice. Only choice 0 sends API 1805, after the dialog
		// has closed, with set type 1 and update type 2 for sTargetUserId, and names
		// FaveDeleteSuccess and FaveDeleteError as the handlers.
		instance.InListViewDialog(
			new Action<int>(x =>{
				Debug.Log("FaveDelDialog:" + x );

				instance.CloseDialog( new Action(()=>
				{
					if (x == 0)
					{
						APIAccessParameter parameter = new APIAccessParameter ();
						parameter.m_nProfileTargetUserId = sTargetUserId;
						parameter.m_nProfileFavoriteSetType = 1;
						parameter.m_nProfileFavoriteSetUpdateType = 2;//お気に入りを消す
						APIAgent.Instance.Access (1805, this, "FaveDeleteSuccess", "FaveDeleteError", parameter);
					}
				}) );
			})
			,obj
			,"UserFave/FaveDeleteDialog"
			,pViewFave.GetSelectPanel()
			);

		// Once the dialog is open, its comment text is cleared and it is moved to local z -50,
		// provided uiPartSelectObj carries a GUICommentCommonDialog.
		GUICommentCommonDialog instanceComment = instance.uiPartSelectObj.GetComponent<GUICommentCommonDialog>();
		if( null != instanceComment )
		{
			instanceComment.commentFont.text = string.Empty;
			Util.SetLocalZ(instanceComment.transform, -50f);
		}
	}

	void FaveDeleteSuccess()
	{
		Debug.Log("Favorite DELETE Success!!");
		// Rerunning ShowGUI rebuilds the view from the profile data and puts trash mode back to
		// off.
		ShowGUI();
	}

	void FaveDeleteError()
	{
		Debug.Log("Favorite DELETE : Error");
	}

	/// <summary>
	/// Static and shared by every instance; it holds a new ProfileData until SetCommonUI assigns
	/// the manager's profile.
	/// </summary>
	private static ProfileData s_ProfileData = new ProfileData();

	private static bool IsProfileready = false;
	
	private List<GameObject>				partTabs = new List<GameObject>();
	
}
