/*
 * Drives one area marker on the map. Init caches the TAG, TAGNAME, NEW, CLEAR, LOCK and LOCKMASU
 * children and queues a spring scale-in followed by a short bob of the lock icon. ShowGUI then
 * draws either the locked look or, through DoUnlock, the unlocked look from UAData and EDInfo.
 * Init must run before ShowGUI or DoUnlock. UAData must be set before EDInfo, because the EDInfo
 * setter calls ShowGUI, which reads UAData.
 */
using UnityEngine;


/// <summary>
/// マップ上のエリアめがねを管理するコンポーネント
/// </summary>
public class GUIPartsAreaTag : GUICollider {
	[SerializeField] Material LockedMaterial;
	[SerializeField] Material NewMaterial;
	[SerializeField] Material ClearedMaterial;

	private GameObject goTag;	//エリアのGUIParts
	private exSprite sprTag;	// めがねsprite
	
	private GameObject goNew;
	private exSprite sprNew;
	
	private GameObject goClear;
	private exSprite sprClear;
	
	private GameObject goLock;
	private exSprite sprLock;
	
	private exSpriteFont sprTagName;    // エリアの名前
	private exSpriteFont sprAreaName;   // エリアの数字
	private exSprite sprEmerTag;        // エマージェンシーのラベル
	
	public float ScaleBase = 1.0f;

	private GameObject goLockMasu;
	private exSprite sprLockMasu;	// ロックの図柄
	
	private UserAreaData UAData_;	// エリアのデータ
	private GuerrillaDungeonInfo EDInfo_;   // エマージェンシー要素がある場合に入る
	
	private iTweenEx baseiTween;	//アニメ管理用
	private iTweenEx lockiTween;

	/// <summary>
	/// DoUnlock clears this flag again at its end.
	/// </summary>
	public bool forceLocked = false; // クリアメガネ押したらどうせロック外れるから強制表示用

	public bool WorldNameVisible;

	private bool touchFlag = false;
	private Vector2 oldPos;
	
	public UserAreaData UAData
    {
        get
        {
        	return UAData_;
        }
        set
        {
        	UAData_ = value;
        }
    }
	
	public GuerrillaDungeonInfo EDInfo
    {
        get
        {
        	return EDInfo_;
        }
        set
        {
        	EDInfo_ = value;
			ShowGUI();
        }
    }

	protected override void Awake() {
		base.Awake();
	}
	
	/// <summary>
	/// 初期化(子要素紐付けとかそういうの諸々)
	/// </summary>
	public void Init() {
		
		// Init expects an iTweenEx on this object and on the LOCK child, because the tween setup
		// below uses both without checks.
		baseiTween = this.gameObject.GetComponent<iTweenEx>();
		
		// 子要素の取得
		foreach (Transform child in transform) {
			
			//メガネのみ
			if (child.name == "TAG") {
		        goTag = child.gameObject;
		
		    	if (goTag != null) {
		        	sprTag = goTag.GetComponent<exSprite>();
		    	}
			}
		
			if (child.name == "TAGNAME") {
		        sprTagName = child.gameObject.GetComponent<exSpriteFont>();
		        sprAreaName = child.FindChild("areatagname").gameObject.GetComponent<exSpriteFont>();
		        sprEmerTag = child.FindChild("emergency_label").gameObject.GetComponent<exSprite>();
		    }
		
		    // New文字の紐付け
		    if (child.name == "NEW") {
		        goNew = child.gameObject;
		
		        if (goNew != null) {
		            sprNew = goNew.GetComponent<exSprite>();
		        }
		    }
		
		    // CLEARマークの紐付け
		    if (child.name == "CLEAR") {
		        goClear = child.gameObject;
		
		        if (goClear != null) {
		            sprClear = goClear.GetComponent<exSprite>();
		        }
		    }
		
		
		    // 鍵マークの紐付け
		    if (child.name == "LOCK") {
		        goLock = child.gameObject;
		
		        if (goLock != null) {
		            sprLock = goLock.GetComponent<exSprite>();
					lockiTween = goLock.GetComponent<iTweenEx>();
		        }
		    }

			if (child.name == "LOCKMASU") {
				goLockMasu = child.gameObject;
		        if (goLockMasu != null) {
		            sprLockMasu = goLockMasu.GetComponent<exSprite>();
		        }
				// The lock pattern starts hidden, and ShowGUI turns it on only for a locked look.
				goLockMasu.SetActive(false);
			}
		}
		
		// The marker starts at zero scale and springs up to ScaleBase over 0.35 s once baseiTween
		// plays. When that finishes, BaseEndCallBack plays the lock tween.
		this.gameObject.transform.localScale = new Vector3(0,0,1);
		baseiTween.Add(iTween.Hash("x", ScaleBase,"y", ScaleBase,"time", 0.35f,"easeType",  "spring"), iTweenEx.iTweenType.ScaleTo);
		baseiTween.CallBack = BaseEndCallBack;
		
		float lockedY = goLock.transform.localPosition.y;
		// The lock icon bobs 6 units up and back, 0.07 s each way; from a y of 40 it moves to 46
		// and returns to 40.
		lockiTween.Add(iTween.Hash("y", lockedY + 6.0,	"time", 0.07f, "easeType",  "linear"), iTweenEx.iTweenType.MoveTo);
		lockiTween.Add(iTween.Hash("y", lockedY,			"time", 0.07f, "easeType",  "linear"), iTweenEx.iTweenType.MoveTo);
	}

	/// <summary>
	/// ベースのアニメーションコールバック
	/// </summary>
	void BaseEndCallBack(GameObject go) {
		lockiTween.Play(goLock);
	}

	/// <summary>
	/// エリア名を表示するかどうかのセット
	/// </summary>
	public void SetWorldNameVisible(bool vis) {
		WorldNameVisible = vis;
		if (sprTagName != null) {
			sprTagName.gameObject.SetActive(WorldNameVisible);
		}
	}

	/// <summary>
	/// ロックを解除する
	/// </summary>
	public void DoUnlock(bool setscale = false) {
		// 通常時の表示
		goLockMasu.SetActive(false);
		// The locked look hid the name label's border, so both the label and its border are turned
		// back on here.
		sprTagName.gameObject.SetActive(true);
		sprTagName.transform.FindChild("label_border").gameObject.SetActive(true);
		if (setscale) {
			// 押したときのスケールをリセット
			this.gameObject.transform.localScale = new Vector3(ScaleBase,ScaleBase,1);
		}

		if (goLock != null) {
			//鍵マーク見えないように
			goLock.transform.localPosition = new Vector3(10000, 0, 0);
		}
		
		if (goNew != null) {
			// NEW is set from UAData.IsNew on every unlock.
			if (!UAData.IsNew) {
				goNew.SetActive(false);
			}
			else {
				goNew.SetActive(true);
			}
		}
		
		// A cleared area turns TAG back on. An uncleared area only moves CLEAR off to x 10000, and
		// TAG keeps whatever active state it already had.
		if (UAData.IsClear) {
			goTag.SetActive(true);
		}
		else if(goClear != null) {
			goClear.transform.localPosition = new Vector3(10000, 0, 0);
		}
		
		sprTagName.text = UAData.AreaName;
		// Priority 3 shows as エリア3.
		sprAreaName.text = "エリア" + UAData.Priority;
		
		// エマージェンシー要素があるかどうか
		if(EDInfo != null) {
			sprEmerTag.gameObject.SetActive(true);
		}
		else {
			sprEmerTag.gameObject.SetActive(false);
		}
		
		forceLocked = false;
	}
	
	/// <summary>
	/// 表示するデータをセットする
	/// **オーバーライドすべき**
	/// 子供要素にもセットする 
	/// </summary>
	public override void ShowGUI() {
		if (baseiTween != null)
			baseiTween.Play(this.gameObject);

		// エリアがロックされているなら
		if (UAData.IsLocked || forceLocked) {
			if (goNew != null) {
				goNew.SetActive(false);
			}
		
			if (goClear != null) {
				goClear.transform.localPosition = new Vector3(10000, 0, 0);
			}
		
			// ロック時の表示
			goLockMasu.SetActive(true);
			goTag.SetActive(false);
			// The tag sprite is drawn at 70% opacity in the locked look.
			sprTag.color = new Color(1.0f, 1.0f, 1.0f, 0.7f);
			
			//名前の表示
			sprTagName.gameObject.SetActive(true);
			// A locked area shows only its number, not its name.
			sprTagName.text = string.Empty;
			sprTagName.transform.FindChild("label_border").gameObject.SetActive(false);
			
			sprAreaName.text = "エリア" + UAData.Priority;
			
			// エマージェンシー要素があるかどうか
			if(EDInfo != null) {
				sprEmerTag.gameObject.SetActive(true);
			}
			else {
				sprEmerTag.gameObject.SetActive(false);
			}
		}
		else {
			// ロックされていなければロックを解除して表示する
			DoUnlock();
		}
	}
	
	/// <summary>
	/// エリア選択時処理
	/// </summary>
	void OnClicked() {
	}

	public override void OnTouchBegan(Touch touch, Vector2 pos) {
        if (!activeCollider) {
            return;
        }      
        base.OnTouchBegan(touch, pos);
        touchFlag = true;
        oldPos = pos;
	}

	public override void OnTouchMoved(Touch touch, Vector2 pos) {
        if (!activeCollider) {
            return;
        }      
        base.OnTouchMoved(touch, pos);
        touchFlag = false;
	}

	/// <summary>
	/// Returns true only when a move event came after the touch began, which clears touchFlag, and
	/// the end point is within 20 units of the start. A touch from (100,100) to (112,116) is
	/// exactly 20 away and passes.
	/// </summary>
	protected bool TouchDistance(Vector2 pos)
    {
        Vector2 distance = oldPos - pos;
        float mag = distance.magnitude;
        if(mag > 20f || touchFlag)
            return false;
        return true;
    }
	
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag) {
        if (!activeCollider) {
            return;
        }
        // A false flag from the caller stays false, so TouchDistance can only turn a tap down,
        // never create one.
        flag = TouchDistance(pos) && flag;
        base.OnTouchEnded(touch, pos, flag);
	}
}
