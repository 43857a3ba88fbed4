/*
 * Shows one favorite-user row: the leader monster icon, last login, level, name, and a delete
 * button. InitChild finds the child widgets by name before the first data assignment; assigning
 * faveData then calls ShowGUI, which refreshes the texts and icon texture. On the first call,
 * ShowGUI also hooks a touch handler onto the icon, which opens the monster information screen,
 * and one onto the delete button, which asks GUIUserFave to remove the favorite. ShowGUI expects
 * the Delete child to have been found.
 */
using UnityEngine;

public class GUIListPartsUserFave : GUIListPart
{
	private ProfileFavoriteUserListItem _faveData;
    protected GameObject monsterIcon;
    private GameStringsFont V_LASTPLAY;
    private GameStringsFont V_LEVEL;
    private GameStringsFont V_NAME;
    private GameObject butProfile;
    private GameObject butProfileOff;
    private GameObject deleteButton;
    private bool iconTouchAdded;
    private bool deleteTouchAdded;
	
	protected Vector2 nowPostion;
	protected Vector2 beganPostion;
	
	public ProfileFavoriteUserListItem faveData{
		get{ return _faveData;}
		set{
			_faveData = value;
		    // Each assignment runs ShowGUI again to refresh the shown values; the touch handlers
		    // read _faveData when fired, so they are added only once.
		    ShowGUI();
		}
	}

    /// <summary>
    /// For each name the first match is kept; later children with the same name are ignored.
    /// </summary>
    protected override void InitChild(Transform tran)
    {
        base.InitChild(tran);

        if(monsterIcon == null && tran.name == "monsterIcon"){
            monsterIcon = tran.gameObject;
        }
        if(V_LASTPLAY == null && tran.name == "LastPlayFont"){
            V_LASTPLAY = tran.GetComponent<GameStringsFont>();
        }else if(V_LEVEL == null && tran.name == "Lv2"){
            V_LEVEL = tran.GetComponent<GameStringsFont>();
        }
        else if(V_NAME == null && tran.name == "UserName"){
            V_NAME = tran.GetComponent<GameStringsFont>();
        }
        else if (butProfile == null && tran.name == "NotPressObj")
        {
            butProfile = tran.gameObject;
        }
        else if (butProfileOff == null && tran.name == "PressObj")
        {
            butProfileOff = tran.gameObject;
        }
        if(deleteButton == null && tran.name == "Delete")
        {
            deleteButton = tran.gameObject;
        }
    }

    public virtual void ShowGUI()
    {
		base.ShowGUI();

		if (null != monsterIcon) {
            // The texture is refreshed on every call, while the touch handler below is attached
            // only once.
            MonsterManager.SetMonsterIconTexture(monsterIcon.renderer.material, _faveData.LeaderMonster.MonsterId);
            GUICollider col = monsterIcon.GetComponent<GUICollider>();
            if (col != null && !iconTouchAdded) {
                iconTouchAdded = true;
                // Builds a MonsterData from the leader's fields, with race and rarity from the
                // master parameters, price 0 and Magic stored as recover; it then creates and
                // refreshes an icon under this row and passes it to the information page before
                // requesting that screen.
                col.onTouchEnded += (touch, pos, flag) => {
                    MonsterParameter monster = MonsterManager.GetMonsterParamByMID(_faveData.LeaderMonster.MonsterId);
                    MonsterData myMonsterData = new MonsterData {
                        uniqueID = _faveData.LeaderMonster.UserMonsterId,
        
                        monsterId = _faveData.LeaderMonster.MonsterId,
                        level = _faveData.LeaderMonster.Level,
                        price = 0,
                        attr = _faveData.LeaderMonster.Attribute,
                        attack = _faveData.LeaderMonster.Attack,
                        cost = _faveData.LeaderMonster.Cost,
                        exp = _faveData.LeaderMonster.Exp,
                        hp = _faveData.LeaderMonster.Hp,
                        race = monster.race,
                        rarity = monster.rarity,
                        recover = _faveData.LeaderMonster.Magic,
                    };
                    MonsterData mData = MonsterManager.CreateMonsterIcon(myMonsterData, transform, false, true, true);
                    MonsterManager.RefreshMonsterPrefab(mData);

                    GUIScreenMonsterInfoPage.monsterView = mData;
                    GUIMain.ReqScreen("UIMonsterInformation", true);
                };
            }
		}
		if (null != V_LASTPLAY)
		{
            V_LASTPLAY.text = _faveData.LoginTime.ToString();
		}
		if (null != V_LEVEL)
		{
            V_LEVEL.text = _faveData.Level.ToString();
		}
		if (null != V_NAME)
		{
			V_NAME.text = _faveData.UserName;
		}

        GUICollider col2 = deleteButton.GetComponent<GUICollider>();
        if (col2 != null && !deleteTouchAdded)
        {
            deleteTouchAdded = true;
            // Passes the row object along with the user id so the favorite can be removed from the
            // list together with this row.
            col2.onTouchEnded += (touch, pos, flag) => {
                GUIUserFave.instance.Request_DelFave(gameObject, _faveData.UserId);
            };
        }
    }
	
	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if(!activeCollider){
			return;
		}
        nowPostion = pos;
		beganPostion = pos;
		Debug.Log("touchStart");
		base.OnTouchBegan(touch, pos);
		Debug.Log("touchEnd");
	}

	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if(!activeCollider){
			return;
		}
        nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);
		
		Vector2 moveVec = beganPostion - pos;
		float range = moveVec.magnitude;
		// A release less than 20 units from the start counts as a tap but only writes a log line.
		if(range < 20.0f)
		{
            Debug.Log("GUILIstPartsUserFave::OnTouchEnded()");
        }
	}

    protected void Update()
    {
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// Shows or hides the delete button; if the Delete child was never found, nothing happens.
    /// </summary>
    public void ShowDeleteButton(bool bON)
    {
        if( deleteButton ) {
            deleteButton.SetActive(bON);
        }
    }

    /// <summary>
    /// Asks GUIFace for this row user's profile data, passing true as its second argument.
    /// </summary>
    public void But_Profile() {
        GUIFace.instance.RequestOtherProfileData(_faveData.UserId, true);
    }
}
