/*
 * Shows a pull-down list of text items and reports which one was chosen. Show moves this object to
 * a given position and sizes the background to fit. It clones the pull-down part once per item
 * under this object, and each clone's touch handler stores its index in the static selectNum.
 * ClosePullDown undoes Show: it restores the marker and position, destroys the clones and hides
 * the barrier GUI. When selectNum is not negative it then calls the callback and writes the chosen
 * string into the given font. Touching the barrier, or this object outside an item, closes the
 * list with no selection.
 */
using UnityEngine; // Rect

/// <summary>
/// プルダウン
/// プルダウン部は常にトップに表示される
/// </summary>
public class GUITextPullDown : GUICollider
{
	/// <summary>
	/// Static, so every pull-down shares it; -1 means nothing chosen, and ClosePullDown only fires
	/// the callback when it is above -1.
	/// </summary>
	public static int selectNum = -1;//添え字
	/// <summary>
	/// Lets the first touch end after Show reach the base handler without closing the list.
	/// </summary>
	bool firstPullDownFlag = true;
	public GameObject pullDownPart;//プルダウン部
	public GameObject markerPart;//マーカー
	public float verticalBorder;//余白
	public float verticalMargin;

	exSpriteBorder baseBG;
	///プルダウン
	GameStringsFont font;
	bool showPullDownFlag;
	Rect myRect;
	Rect partRect;//プルダウン部
	Rect makerRect;//マーカー
	System.Action<int> pullDownSelectAction;
	Transform markerPartParent;
	Vector3 firstPosition;

	string[] itemStrs;
	GameStringsFont itemFont;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		baseBG = gameObject.GetComponent<exSpriteBorder>();	// 背景表示

		// 基準となるポジションやサイズ調整
		BoxCollider collider = gameObject.collider as BoxCollider;
		if(collider != null)
		{
			// Rects are centred on the local origin; e.g. a 200x40 box gives x=-100, y=-20, width
			// 200, height 40.
			myRect = new Rect(- collider.extents.x , - collider.extents.y, collider.size.x, collider.size.y);
		}
		if(pullDownPart != null)
		{
			BoxCollider collider2 = pullDownPart.collider as BoxCollider;
			if(collider2 != null)
			{
				partRect = new Rect(- collider2.extents.x , - collider2.extents.y, collider2.size.x, collider2.size.y);
			}
		}
		if(markerPart != null)
		{
			BoxCollider collider3 = markerPart.collider as BoxCollider;
			if(collider3 != null)
			{
				makerRect = new Rect(- collider3.extents.x , - collider3.extents.y, collider3.size.x, collider3.size.y);
			}
		}
	}

	/// <summary>
	/// Show the specified selectAction, pos, items and makerNum.
	/// </summary>
	/// <param name="selectAction">Select action.</param>
	/// <param name="pos">Position.</param>
	/// <param name="items">Items.</param>
	/// <param name="makerNum">Maker number.</param>
	public void Show(System.Action<int> selectAction ,Vector3 pos, string[] items, int makerNum, GameStringsFont txt, int[] actItems = null)
	{
		// A second Show while the list is open is ignored, so item clones are not created twice.
		if(showPullDownFlag)
		{//表示中はドロップできない
			return;
		}

		itemStrs = items;
		itemFont = txt;

		selectNum = -1;
		if(pullDownPart == null)
		{
			return;
		}
		pullDownSelectAction = selectAction;

		// Saved so ClosePullDown can put this object back where it was.
		firstPosition = transform.position;
		transform.position = pos;

		float width = partRect.width;
		// Each item takes its height plus one margin, then one more margin and the border are
		// added; e.g. 3 items of height 40, margin 5, border 10 give (40+5)*3+5+10 = 150.
		float height = (partRect.height + verticalMargin) * items.Length + verticalMargin + verticalBorder;

		if(baseBG != null)
		{
			baseBG.width = width;
			baseBG.height = height;
		}

		// Clamp into 0..items.Length-1; e.g. 7 with 5 items becomes 4, and -2 becomes 0.
		if(makerNum >= items.Length)
		{
			makerNum = items.Length - 1;
		}
		if(makerNum < 0)
		{
			makerNum = 0;
		}

		// Rows start below the margin and border and step downward; items sit to the right of the
		// marker's width.
		float top = -(verticalMargin + verticalBorder);
		if(markerPart != null)
		{
			// The old parent is kept so ClosePullDown can reattach the marker; while the list is
			// open, the marker moves with this object.
			markerPartParent = markerPart.transform.parent;
			markerPart.transform.parent = transform;
			markerPart.transform.localPosition = new Vector3( makerRect.width / 2, top + makerRect.height / 2, -1.0f);
		}

		int cnt = 0;
		foreach(string str in items)
		{
			GameObject obj = Instantiate(pullDownPart) as GameObject;
			obj.transform.parent = transform;
			obj.transform.localPosition = new Vector3( makerRect.width, top, -1.0f);
			top -= partRect.height + verticalMargin;
			
			GUICollider activeCol = obj.GetComponent<GUICollider>();
			// The loop counter is one shared variable, so each lambda needs its own copy or every
			// item would report the final count.
			int tmpIndex = cnt;
			if(activeCol != null)
			{
				foreach(Transform child in obj.transform)
				{
					if(child.name == "TEXT")
					{
						GameStringsFont gameStr = child.gameObject.GetComponent<GameStringsFont>();
						gameStr.text = str;
						if(actItems!=null)
						{
							// An actItems entry of 0 tints the text with changeColor and, below,
							// turns that item's collider off.
							if(actItems[cnt]==0)
							{
								gameStr.color = activeCol.changeColor;
							}
						}
					}
				}

				// A touch end with flag true records this item's index and closes the list, which
				// then fires the callback.
				activeCol.onTouchEnded += (Touch touch, Vector2 ps, bool flag) =>
				{
					if(flag)
					{
						selectNum = tmpIndex;
						ClosePullDown();
					}
				};
				if(actItems!=null)
				{	if(actItems[cnt]==0)
					{
						activeCol.activeCollider = false;
						activeCol.ChangeColor();
					}
				}
			}
			cnt ++;
		}

		GUIManager.ShowGUI("CommonDialogBarrier");

		showPullDownFlag = true;
		firstPullDownFlag = true;
	}

	/// <summary>
	/// Closes the pull down.
	/// </summary>
	public void ClosePullDown()
	{
		// マーカーの位置を元に戻す
		if(markerPart != null)
		{
			markerPart.transform.parent = markerPartParent;
		}
		transform.position = firstPosition;

		// The marker was reparented first, so it is no longer a child and is not destroyed with
		// the item clones.
		foreach(Transform child in transform)
		{
			if(child.GetComponent<GUICollider>() != null)
			{
				Destroy(child.gameObject);
			}
		}

		GUIManager.HideGUI("CommonDialogBarrier");

		showPullDownFlag = false;
		firstPullDownFlag = false;

		if(selectNum > -1)
		{
			// Copied to locals first because the callback may call Show again, which overwrites
			// itemStrs and itemFont.
			int index = selectNum;
			string[] strs = itemStrs;
			GameStringsFont font = this.itemFont;
			if (this.pullDownSelectAction != null)
			{
				this.pullDownSelectAction.Invoke(index);
			}
			if (font != null)
			{
				font.text = strs[index];
			}
		}
	}

	// Touch
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		// The first touch end keeps the list open and restores this object's position around the
		// base call; later ones with flag true cancel the list.
		if(firstPullDownFlag)
		{
			firstPullDownFlag = false;
			Vector3 originalPos  = base.transform.position;
			base.OnTouchEnded(touch, pos, flag);
			base.transform.position = originalPos;
		}
		else if (flag)
		{
			base.OnTouchEnded(touch, pos, flag);
			selectNum = -1;
			ClosePullDown();	// 選択肢以外をタッチ
		}
	}
	
	// Update
	protected override void Update()
	{
		if(showPullDownFlag)
		{
			GUICollider Col = GUIManager.ColliderGUI("CommonDialogBarrier");
			// A touch beginning on the barrier cancels the list with no selection.
			if(Col.isTouchBegan)
			{
				selectNum = -1;
				ClosePullDown();
			}	
		}
	}
}
