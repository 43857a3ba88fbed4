/*
 * Draws one row of a present list. InitChild stores each named child part in a field. Assigning
 * item stores the present and calls ShowGUI. ShowGUI hides every reward icon and then shows the
 * one that fits the asset category. It also fills the message, name, count and date texts, and
 * sets the new mark. It greys the receive button while the item is blocked and restores the button
 * once it is not. The touch handlers record the start and latest positions for subclasses, and
 * OnDestroy clears every held child part through Util.ex2dGoClear.
 */
using UnityEngine;

public class GUIListPartsPresentBase : GUIListPart {
	/// <summary>
	/// Backing field for item; it is assigned only through the setter, so every change redraws the
	/// row.
	/// </summary>
	private PresentListItem _item;
	private GameStringsFont T_PRESENT_MESSAGE;
	private GameStringsFont T_PRESENT_NAME;
	private GameStringsFont T_PRESENT_NUM;
	private GameStringsFont T_PRESENT_TIME;
	
	private GameObject ICON_MONSTER;
	private GameObject ICON_COIN;
	private GameObject ICON_STAR;
    private GameObject ICON_GACHAPOINT;
    private GameObject ICON_GACHATICKET_RR;
    private GameObject ICON_GACHATICKET_SR;
    private GameObject ICON_GACHATICKET_RARE;
    private GameObject ICON_MATERIAL;
	private GameObject NewMark;

	public exSprite RecieveButton;
	public GUICollider RecieveButtonCollider;
	public GameStringsFont T_RECIEVE;

	/// <summary>
	/// Holds the monster icon built by the last ShowGUI. A later redraw destroys it before building
	/// a new one, so a reused row keeps only one icon.
	/// </summary>
	private GameObject _monsterIcon;
	/// <summary>
	/// Becomes true the first time a blocked item is shown. From then on, the three fields below
	/// hold the button look from before that first greying.
	/// </summary>
	private bool _recieveLookSaved;
	private Color _recieveButtonColor;
	private Color _recieveTextColor;
	private bool _recieveColliderActive;
	
	/// <summary>
	/// The setter redraws at once, so InitChild must already have filled the fields. The receive
	/// button parts are used without null checks when an item is blocked.
	/// </summary>
	public PresentListItem item
	{
		get {return _item;}
		set {_item = value; ShowGUI();}
	}

	/// <summary>
	/// These are protected so that subclasses can measure how far a touch moved between began and
	/// ended.
	/// </summary>
	protected Vector2 nowPostion;
	protected Vector2 beganPostion;
	
	/// <summary>
	/// Matches the child's GameObject name exactly. Each known name fills one field, and any name
	/// not listed is ignored.
	/// </summary>
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		
		if(tran.name == "T_PRESENT_MESSAGE")
		{
			T_PRESENT_MESSAGE = tran.GetComponent<GameStringsFont>();
		}
		else if(tran.name == "T_PRESENT_NAME")
		{
			T_PRESENT_NAME = tran.GetComponent<GameStringsFont>();
		}
		else if(tran.name == "T_PRESENT_NUM")
		{
			T_PRESENT_NUM = tran.GetComponent<GameStringsFont>();
		}
		else if(tran.name == "ICON_MONSTER")
		{
			ICON_MONSTER = tran.gameObject;
		}
		else if(tran.name == "ICON_COIN")
		{
			ICON_COIN = tran.gameObject;
		}
		else if(tran.name == "ICON_STAR")
		{
			ICON_STAR = tran.gameObject;
        }
        else if (tran.name == "ICON_GACHAPOINT")
        {
            ICON_GACHAPOINT = tran.gameObject;
        }
        else if (tran.name == "ICON_GACHATICKET_RR")
        {
            ICON_GACHATICKET_RR = tran.gameObject;
        }
        else if (tran.name == "ICON_GACHATICKET_SR")
        {
            ICON_GACHATICKET_SR = tran.gameObject;
        }
        else if (tran.name == "ICON_GACHATICKET_RARE")
        {
            ICON_GACHATICKET_RARE = tran.gameObject;
        }
        else if (tran.name == "ICON_MATERIAL")
        {
            ICON_MATERIAL = tran.gameObject;
        }
		else if(tran.name == "NewMark")
		{
			NewMark = tran.gameObject;
		}
		else if(tran.name == "RecieveButton")
		{
			// The button sprite and its collider are read from the same child transform.
			RecieveButton = tran.GetComponent<exSprite>();
			RecieveButtonCollider = tran.GetComponent<GUICollider>();
		}
		else if(tran.name == "T_RECIEVE")
		{
			T_RECIEVE = tran.GetComponent<GameStringsFont>();
		}
		else if(tran.name == "T_PRESENT_TIME")
		{
			T_PRESENT_TIME = tran.GetComponent<GameStringsFont>();
		}
	}

	public override void ShowGUI()
	{
		base.ShowGUI();

		// Every icon is hidden first so a reused row does not keep the last item's icon.
		// Categories with no case below leave all icons hidden.
		if(ICON_COIN != null)
		{
			ICON_COIN.SetActive(false);
		}
		if(ICON_STAR != null)
		{
			ICON_STAR.SetActive(false);
		}
        if (ICON_GACHAPOINT != null)
        {
            ICON_GACHAPOINT.SetActive(false);
        }
        if (ICON_GACHATICKET_RR != null)
        {
            ICON_GACHATICKET_RR.SetActive(false);
        }
        if (ICON_GACHATICKET_SR != null)
        {
            ICON_GACHATICKET_SR.SetActive(false);
        }
        if (ICON_GACHATICKET_RARE != null)
        {
            ICON_GACHATICKET_RARE.SetActive(false);
        }
		if(ICON_MONSTER != null)
		{
			ICON_MONSTER.SetActive(false);
		}
        if (ICON_MATERIAL != null)
        {
            ICON_MATERIAL.SetActive(false);
        }

        // AssetCategory is stored as an int and cast to the enum here. The same int is compared
        // again further down for the name and count texts.
        switch ((AssetData.CATEGORY)item.AssetCategory)
        {
            case AssetData.CATEGORY.MONSTER:
                if (ICON_MONSTER != null)
                {
                    ICON_MONSTER.SetActive(true);
                    if (_monsterIcon != null)
                    {
                        Destroy(_monsterIcon);
                        _monsterIcon = null;
                    }
   	                MonsterData monsterData = new MonsterData();
	                monsterData.monsterId = item.AssetValue;
                    // The icon is created under the placeholder's parent and given the
                    // placeholder's local position. It is then reparented under ICON_MONSTER.
                    // Setting Transform.parent keeps the world position, so the icon stays on the
                    // placeholder's spot.
                    monsterData = MonsterManager.CreateMonsterIcon(monsterData, ICON_MONSTER.transform.parent, true, true, true);
                    monsterData.MonsterPrefab.transform.localPosition = ICON_MONSTER.transform.localPosition;
                    monsterData.MonsterPrefab.transform.parent = ICON_MONSTER.transform;
                    _monsterIcon = monsterData.MonsterPrefab.transform.gameObject;
                    monsterData.MonsterPrefab.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

                    Vector3 pos = monsterData.MonsterPrefab.transform.localPosition;
                    // Moves the icon 0.1 along z so it does not share depth with the placeholder.
                    pos.z -= 0.1f;
                    monsterData.MonsterPrefab.transform.localPosition = pos;
                    
                    // The level-limit plus value is shown as a PLUS badge, offset by (32, 35) and
                    // scaled by 1.4 on both axes.
                    monsterData.plus = item.LevelLimitPlus;
                    monsterData.partMonster.showPLUS = true;

                    Vector2 pos_offset = new Vector2(32f, 35f);
                    monsterData.partMonster.plusPos(pos_offset);
                    
                    Vector2 scalevalue = new Vector2(1.4f, 1.4f);
                    monsterData.partMonster.plusScale(scalevalue);
                }
                break;

            case AssetData.CATEGORY.STAR_PIECE:
                if (ICON_STAR != null)
                {
                    ICON_STAR.SetActive(true);
                }
                break;

            case AssetData.CATEGORY.GAME_MONEY:
                if (ICON_COIN != null)
                {
                    ICON_COIN.SetActive(true);
                }
                break;
            case AssetData.CATEGORY.FRIEND_POINT:
                if (ICON_GACHAPOINT != null)
                {
                    ICON_GACHAPOINT.SetActive(true);
                }
                break;

            case AssetData.CATEGORY.GACHA_TICKET:
                // For tickets, AssetValue picks the icon: 1 shows RR, 2 shows SR and 3 shows RARE.
                // Any other value leaves every ticket icon hidden.
                if (item.AssetValue == 1)
                {
                    if (ICON_GACHATICKET_RR != null)
                    {
                        ICON_GACHATICKET_RR.SetActive(true);
                    }
                }
                else if (item.AssetValue == 2)
                {
                    if (ICON_GACHATICKET_SR != null)
                    {
                        ICON_GACHATICKET_SR.SetActive(true);
                    }
                }
                else if (item.AssetValue == 3)
                {
                    if (ICON_GACHATICKET_RARE != null)
                    {
                        ICON_GACHATICKET_RARE.SetActive(true);
                    }
                }
                break;

            case AssetData.CATEGORY.MULTI_MATERIAL:
                if (ICON_MATERIAL != null)
                {
                    // The format pads the value to four digits. For example, AssetValue 7 gives
                    // "Images/MonsterMaterials/MonsterMaterial_0007", and values above 9999 keep
                    // all their digits.
                    string texPath = string.Format("Images/MonsterMaterials/MonsterMaterial_{0:0000}", item.AssetValue);
					
					ICON_MATERIAL.renderer.material.mainTexture = AssetManager.LoadTexture(texPath, 1, 1, TextureFormat.ARGB4444, false, false);
					ICON_MATERIAL.SetActive(true);
                }
                break;
        }

		if(T_PRESENT_MESSAGE != null)
		{
			T_PRESENT_MESSAGE.text = item.Message;
		}

		if(T_PRESENT_NAME != null)
		{
			T_PRESENT_NAME.text = AssetData.GetAssetName(item.AssetCategory, item.AssetValue);
			if(item.AssetCategory == (int)AssetData.CATEGORY.MONSTER) {
				// Only monster names are drawn at 0.65 scale.
				T_PRESENT_NAME.gameObject.GetComponent<exSpriteFont>().scale =  new Vector2(0.65f	, 0.65f);
			}
		}

		if(T_PRESENT_NUM != null)
		{
			if(item.AssetCategory == (int)AssetData.CATEGORY.MONSTER) {
				// Monsters show no count. Other assets show "x" and the amount, so AssetNum 5
				// gives "x5".
				T_PRESENT_NUM.text = string.Empty;
			} else {
				T_PRESENT_NUM.text = "x" + item.AssetNum;
			}
		}

		if(T_PRESENT_TIME != null)
		{
			// Shows the update time as month and day from CalcTimeString, joined by a slash.
			T_PRESENT_TIME.text = CalcTimeString.GetMonth(item.UpdateTime) + "/" + CalcTimeString.GetDay(item.UpdateTime);
		}

		if(NewMark != null)
		{
			if(item.IsNew == true)
			{
				NewMark.SetActive(true);
			}
			else
			{
				NewMark.SetActive(false);
			}
		}
		// Greys out a blocked row; a reused row that is not blocked gets back the look the button
		// had before it was first greyed.
		if(item.IsBlocked)
		{
			// The look is saved only once. Greying an already grey button again therefore never
			// replaces the saved original with grey.
			if(!_recieveLookSaved)
			{
				_recieveButtonColor = RecieveButton.color;
				_recieveColliderActive = RecieveButtonCollider.activeCollider;
				_recieveTextColor = T_RECIEVE.color;
				_recieveLookSaved = true;
			}
			RecieveButton.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			// With the collider off, the button takes no taps while the item is blocked.
			RecieveButtonCollider.activeCollider = false;
			T_RECIEVE.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		}
		else if(_recieveLookSaved)
		{
			RecieveButton.color = _recieveButtonColor;
			RecieveButtonCollider.activeCollider = _recieveColliderActive;
			T_RECIEVE.color = _recieveTextColor;
		}
	}

	#region Touch

	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		// While the row's collider is inactive, the touch is dropped: no position is stored and
		// the base handler is not called.
		if(activeCollider == false)
			return;
		
		nowPostion = pos;
		beganPostion = pos;
		// Both positions are reset at touch start, so a later distance check measures from this
		// point.
		base.OnTouchBegan(touch, pos);
	}
	
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if(activeCollider == false)
			return;
		
		nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);
	}

	#endregion



	#region Flow
	
	protected void Update()
	{
		
	}
	
	/// <summary>
	/// Calls the base cleanup first, then passes each held child part that is set to
	/// Util.ex2dGoClear.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();

		if(T_PRESENT_MESSAGE != null)
		{
			Util.ex2dGoClear(T_PRESENT_MESSAGE.gameObject);
		}
		if(T_PRESENT_NAME != null)
		{
			Util.ex2dGoClear(T_PRESENT_NAME.gameObject);
		}
		if(T_PRESENT_NUM != null)
		{
			Util.ex2dGoClear(T_PRESENT_NUM.gameObject);
		}
		if(T_PRESENT_TIME != null)
		{
			Util.ex2dGoClear(T_PRESENT_TIME.gameObject);
		}

		if(ICON_MONSTER != null)
		{
			Util.ex2dGoClear(ICON_MONSTER.gameObject);
		}
		if(ICON_COIN != null)
		{
			Util.ex2dGoClear(ICON_COIN.gameObject);
		}
		if(ICON_STAR != null)
		{
			Util.ex2dGoClear(ICON_STAR.gameObject);
		}
        if (ICON_GACHAPOINT != null)
        {
            Util.ex2dGoClear(ICON_GACHAPOINT.gameObject);
        }
        if (ICON_GACHATICKET_RR != null)
        {
            Util.ex2dGoClear(ICON_GACHATICKET_RR.gameObject);
        }
        if (ICON_GACHATICKET_SR != null)
        {
            Util.ex2dGoClear(ICON_GACHATICKET_SR.gameObject);
        }
        if (ICON_GACHATICKET_RARE != null)
        {
            Util.ex2dGoClear(ICON_GACHATICKET_RARE.gameObject);
        }
		if(NewMark != null)
		{
			Util.ex2dGoClear(NewMark.gameObject);
		}
		if(RecieveButton != null)
		{
			Util.ex2dGoClear(RecieveButton.gameObject);
		}
		if(RecieveButtonCollider != null)
		{
			Util.ex2dGoClear(RecieveButtonCollider.gameObject);
		}
		if(T_RECIEVE != null)
		{
			Util.ex2dGoClear(T_RECIEVE.gameObject);
		}
	}
	
	#endregion
}
