/*
 * Drives a horizontally scrolling, looping list of monster party panels and turns quick horizontal
 * swipes into page moves. AllBuild lays out MonsterPartyMax parts plus one extra copy at each end,
 * sets the scroll bounds and looks up the sibling "flickarea" object. The EasyTouch callbacks are
 * attached while the component is enabled, and they only store touch positions and the ray. Each
 * Update then runs flickJudge on that stored data, and touchPosInit clears it afterwards, so a
 * released touch is seen by at most one Update. The move overrides wrap the reversed selection
 * index when it reaches either end.
 */
using UnityEngine;

public class GUISelectPanelMonsterParty : GUISelectPanelPartsLR
{
	// フリック判定用時間
	private const float _FLICK_TIME_LIMIT  = 1.0f;
	// フリック判定用移動量(画面サイズの1/4)
	private float _FLICK_MOVEX  = (float)Screen.width / 4.0f;
	private const float _FLICK_MOVEY  = 5.0f;
	
	// タップ開始時の座標
	private Vector2 touchStart = new Vector2(0.0f, 0.0f);
	// タップ終了時の座標
	private Vector2 touchEnd = new Vector2(0.0f, 0.0f);
	// タップ位置の座標
	private Vector2 touchDown = new Vector2(0.0f, 0.0f);
	// タップ位置の座標
	private Vector2 lastTouchDown = new Vector2(0.0f, 0.0f);
	// タップ開始位置からのレイ
	Ray ray = new Ray();
	
	//構築時の幅格納用
	private float lastWidth;
	public float partW = 1.0f;
	/// <summary>
	/// Amplitude and rate of the arrow bob that Update applies around a base offset of 300.
	/// </summary>
	public float arrowDist = 5.0f;
	public float arrowSpeed = 3f;
	public DungeonFellowListItem friendData = null;
	public bool initLocation {set;get;}
	//フリック判定
	private void flickJudge(BoxCollider collider)
	{
		if (!Util.vec2PosJudge(touchStart)){
			return;
		}
		if (!Util.vec2PosJudge(touchEnd)){
			return;
		}

		RaycastHit hit ;
		bool _result = Physics.Raycast(ray, out hit, float.MaxValue);
		if (!_result)
		{
			return;
		}
		if (hit.collider.name != "flickarea") {
			return;
		}

		if (flickTime <= _FLICK_TIME_LIMIT)
		{
			float _moveX = 0.0f;
			// A rightward swipe maps to OnTouchMoveLeft and a leftward one to OnTouchMoveRight;
			// e.g. with a 270-pixel threshold, start x 100 and end x 400 give 300 and move left,
			// while equal x values do nothing.
			if (touchStart.x < touchEnd.x)
			{
				_moveX = touchEnd.x-touchStart.x;
				if(_moveX >= _FLICK_MOVEX)
				{
					OnTouchMoveLeft();
				}
			}
			else if (touchStart.x > touchEnd.x)
			{
				_moveX = touchStart.x-touchEnd.x;
				if(_moveX >= _FLICK_MOVEX)
				{
					OnTouchMoveRight();
				}
			}
		}
	}
	//タッチした時間格納用
	float flickTime = 0.0f;
	//タッチして離した時間格納用
	float tapReleaseTime = 0.0f;
	//タップフラグ
	bool tapFlg = false;
	//タッチ情報のクリア
	private void touchPosInit(){
		//タップ時間加算
		if (tapFlg) {
			flickTime += Time.deltaTime;
			tapReleaseTime = 0.0f;
		}else {
			tapReleaseTime += Time.deltaTime;
			touchStart.x = 0.0f;
			touchStart.y = 0.0f;
		}
		lastTouchDown = touchDown;
		touchDown.x = 0.0f;
		touchDown.y = 0.0f;
		touchEnd.x = 0.0f;
		touchEnd.y = 0.0f;
	}
	private void setDelegate()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}
	/// <summary>
	/// Removing a handler that is not attached leaves a C# event unchanged, so calling this from
	/// both OnDisable and OnDestroy does no harm.
	/// </summary>
	private void deleteDelegate()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}
	
	private void OnEnable()
	{
		setDelegate();
	}
	
	private void OnDisable()
	{
		deleteDelegate();
	}
	private void OnDestroy()
	{
		deleteDelegate();
	}
	
	private void On_TouchStart( Gesture gesture)
	{
		Vector3 _tmp = gesture.position;
		touchStart.x = _tmp.x;
		touchStart.y = _tmp.y;
		
		tapFlg = true;
		// Restarting the timer here means the duration measured is only that of the current press.
		flickTime = 0.0f;
		ray = GUIMain.Instance.camera.ScreenPointToRay(_tmp);
	}
	private void On_TouchDown( Gesture gesture)
	{
		Vector3 _tmp = gesture.position;
		touchDown.x = _tmp.x;
		touchDown.y = _tmp.y;
	}
	private void On_TouchUp(Gesture gesture)
	{
		Vector3 _tmp = gesture.position;
		touchEnd.x = _tmp.x;
		touchEnd.y = _tmp.y;
		
		tapFlg = false;
	}
	
	protected override void Awake()
	{
		base.Awake();

		FreeScrollMode = false;
		
		// Matches the centre that Update oscillates around, so the arrows start at that centre
		// before the first Update.
		arrowOffestX = 300.0f;

	}

	/// <summary>
	/// Must run after friendData is set, since every part copies it during the build. Nothing is
	/// laid out when selectCollider is null.
	/// </summary>
	public void AllBuild()
	{
		InitBuid();

		partsCount = MonsterManager.MonsterPartyMax;
		if (selectCollider != null)
		{
			partW = (this.selectCollider.width + this.horizontalMargin);
			Debug.Log("partW : " + (partW));
			Debug.Log("selectCollider.width : " + (selectCollider.width));
			Debug.Log("horizontalMargin : " + (horizontalMargin));

			// Two extra slots hold the wraparound copies; e.g. 3 parties, partW 200 and
			// horizontalBorder 10 give wsize 1020 and a first position of 510 - 10 - 100 = 400,
			// then 200, 0, -200 and -400, centred on the panel.
			float wsize = (partsCount + 2) * partW + (horizontalBorder * 2);
			Debug.Log("wsize : " + (wsize));
			float wpos = (wsize / 2) - horizontalBorder  - (partW / 2);

			float initWpos = wpos;

			float hpos = 0;
			int index = 0;
			for (int i = 0; i < (partsCount + 2) ; i++)
			{
				GameObject obj = AddBuidPart();
				obj.SetActive(true);
				obj.name = index.ToString();
				obj.transform.localPosition = new Vector3(wpos, hpos, -10) ;
				obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				GUIListPartsMonsterParty goComp = obj.GetComponent<GUIListPartsMonsterParty>();
				
				// Parts run from right to left: with partsCount 3, i = 0..4 yields 3, 2, 1, 0, -1,
				// which the two checks turn into 0, 2, 1, 0, 2, so each end part repeats the inner
				// part beside the other end.
				int index_for_party = (partsCount + 1) - (i+1);
				if (index_for_party < 0) {
					index_for_party += partsCount;
				}	
				if (index_for_party >= partsCount) {
					index_for_party = 0;
				}
				goComp.partyNum = index_for_party;
				goComp.friendData = friendData;
				goComp.ShowGUI();

				wpos -= partW;
				index++;
			}

			wpos -= partW;
			index+=1;

			width = wsize;
			lastWidth = width;
			
			listViewRect = this.boundingRect;
			if(this.parent != null)
			{
				minLocate = listViewRect.xMin - this.parent.listViewRect.xMin;
				maxLocate = minLocate + wsize - this.parent.listViewRect.width;
			}
			else
			{
				minLocate = listViewRect.xMin;
				maxLocate = minLocate + wsize;
			}
			if (maxLocate < minLocate)
			{
				maxLocate = minLocate;
			}
			if (minLocate > selectLoc || initLocation)
			{
				selectLoc = minLocate;
				initLocation = false;
			}
			if (maxLocate < selectLoc)
			{
				selectLoc = maxLocate;
			}
			
			InitMinMaxLocation();

			// Reset first so that a rebuild without a "flickarea" sibling stops flick detection in
			// Update.
			flickArea = null;
			Transform parent = gameObject.transform.parent;
			if (parent){
				Transform flicktr = parent.Find("flickarea");
				if (flicktr){
					flickArea = flicktr.gameObject;
				}
			}

			MonsterManager.UpdateMonsterData();
		}
	}
	
	//リストを更新
	public void RefreshListParts(int idx)
	{
		Debug.Log("RefreshListParts");
		GUIListPartsMonsterParty obj = (GUIListPartsMonsterParty)partObjs[idx];
		if (obj != null) {
			obj.UpdateMonsterParty();
		}
		
	}

	GameObject flickArea;

	/// <summary>
	/// The order matters: the base update runs first, then the flick check reads the stored touch
	/// data, and only then does touchPosInit clear it. The collider is re-enabled every frame
	/// before the check.
	/// </summary>
	protected override void Update ()
	{
		base.Update ();
		elap += Time.deltaTime * arrowSpeed;
		// elap grows by deltaTime * arrowSpeed, so the offset swings between 300 - arrowDist and
		// 300 + arrowDist, which is 295 to 305 with the defaults. One cycle takes 2π / arrowSpeed
		// seconds, about 2.1 s at speed 3.
		arrowOffestX = 300.0f + Mathf.Sin (elap) * arrowDist;

		if (flickArea != null){
			BoxCollider collider = flickArea.GetComponent<BoxCollider>();
			if (collider != null)
			{
				collider.enabled = true;
				flickJudge(collider);
			}
		}
		
		touchPosInit();
	}

	float elap = 0.0f;

	public GameObject GetCurrentFriendButton(int partyID)
	{
		// Party IDs map to parts in reverse order, so partyID 0 is the second-to-last entry in partObjs.
		int id = partObjs.Count - 2 - partyID;
		GUIListPartsMonsterParty obj = (GUIListPartsMonsterParty)partObjs[id] ;
		return obj.GetCurrentFriendButton();
	}

	public bool canStartBattle(int partyid)
	{
		// Reads partObjs[Count - 1 - partyid]; e.g. with 5 parts, partyid 0 reads index 4.
		int id = partObjs.Count - 1 - partyid;
		GUIListPartsMonsterParty obj = (GUIListPartsMonsterParty)partObjs[id] ;
		return obj.canStartBattle();
	}

	/// <summary>
	/// Turns the bounding rect into scroll limits relative to the parent view. maxLocate is
	/// minLocate plus the part of width that exceeds the parent's width, and it never drops below
	/// minLocate; e.g. width 1020 against a 640-wide parent allows 380 of travel. selectLoc is then
	/// clamped into range, or reset once to minLocate while initLocation is set.
	/// </summary>
	private void InitMinMaxLocation()
	{
		listViewRect = this.boundingRect;
		if(this.parent != null)
		{
			minLocate = listViewRect.xMin - this.parent.listViewRect.xMin;
			maxLocate = minLocate + width - this.parent.listViewRect.width;
		}
		else
		{
			minLocate = listViewRect.xMin;
			maxLocate = minLocate + width;
		}
		if (maxLocate < minLocate)
		{
			maxLocate = minLocate;
		}
		if (minLocate > selectLoc || initLocation)
		{
			selectLoc = minLocate;
			initLocation = false;
		}
		if (maxLocate < selectLoc)
		{
			selectLoc = maxLocate;
		}

		Debug.Log("############_MIN_LOCATE = " + minLocate);
		Debug.Log("############_MAX_LOCATE = " + maxLocate);
	}

	// 画面座標からパーツ挿入位置を検索する
	public int GetInsertLoactionOfScreenPoint(Vector2 pos)
	{
		Camera cam = GUIManager.Instance.camera;
		// The layout is centred on transform.position, so adding half the span and half a slot,
		// then dividing by the slot width, gives a slot counted from the right end. The span uses
		// partsCount without the two extra slots, and the int cast truncates toward zero. E.g.
		// slot 200, 3 parts, border 10: sw = 620, and a point at the panel centre gives x = 410
		// and index 2.
		Vector3 v = cam.ScreenToWorldPoint(pos) - this.transform.position;
		
		float pw = selectCollider.width;
		float sw = partsCount * (selectCollider.width + horizontalMargin) + horizontalBorder*2;
		
		float x = -v.x + (sw/2) + (selectCollider.width + horizontalMargin)/2;
		
		return (int)(x / (selectCollider.width + horizontalMargin));
	}

	// 挿入位置からパネルの座標を検索する
	public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
	{
		int idx = GetInsertLoactionOfScreenPoint(pos);
		// Maps the slot back to a world position 2 units lower in z: in that example, index 2
		// gives x = 410 and an offset of 310 - 410 = -100.
		float x = (selectCollider.width + horizontalMargin) * idx + horizontalBorder;
		
		float sw = partsCount * (selectCollider.width + horizontalMargin) + horizontalBorder*2;
		
		float pw = (sw/2) - x;

		Vector3 pp = new Vector3(this.transform.position.x+pw, this.transform.position.y, this.transform.position.z-2);
		
		return pp;
	}

	protected override void OnTouchMoveLeft()
	{
		// Swipes are ignored while the list is adjusting or MoveCt is nonzero, so one flick moves
		// at most one step.
		if (isAdjusting)
		{
			return;
		}
		if (MoveCt == 0)
		{
			base.OnTouchMoveLeft();

			Debug.Log("OnTouchMoveLeft " + GetSelectedIdxRev());
			// Near the low end of the reversed index range the selection jumps to partsCount + 1,
			// so the list loops instead of stopping.
			if (GetSelectedIdxRev() <= 1) {
				SetSelectedIndexRev(partsCount+1);
			}

		}
	}
	protected override void OnTouchMoveRight()
	{
		if (isAdjusting)
		{
			return;
		}
		if (MoveCt == 0)
		{
			base.OnTouchMoveRight();

			Debug.Log("OnTouchMoveRight " + GetSelectedIdxRev());
			// Mirror of the left case: reaching partsCount sends the selection back to 0.
			if (GetSelectedIdxRev() >= partsCount)
			{
				SetSelectedIndexRev(0);
			}
		}
	}
}
