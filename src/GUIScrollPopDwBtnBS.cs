/*
 * Shows a down-scroll button that fades in while the externally set ScrollSpeed is below -0.1 and
 * fades out otherwise. When it is fully transparent, it is hidden by pushing its local z back by
 * 4000. Every touch is first passed to the GUISelectPanelBSPartsUD on the direct parent, and the
 * button tracks a touch of its own only while fully faded in. A touch that ends with flag set
 * after fewer than 10 moves raises a one-shot flag, which isTouchEndedTrg reads and clears.
 */
using UnityEngine;

public class GUIScrollPopDwBtnBS : GUICollider
{
    exSprite sprite;
    protected GUISelectPanelBSPartsUD parent;

	private float scrollSpeed;
    public float ScrollSpeed
	{
	    get { return scrollSpeed; }
	    set { scrollSpeed = value; }
	}

    private bool isActive;
    private float alpha;
    private Color color = new Color(1, 1, 1, 0);
    private float activeThreshold = -0.1f;  //出現するしきい値
    private float alphaSpeed = 0.1f;
    private float zLocal;
    private float z_hide = 4000;

    //DownBtnならマイナス方向、UpBtnならプラス方向
    
    private int touchCt;
    /// <summary>
    /// A touch end counts as a tap only when fewer than this many OnTouchMoved calls were counted
    /// since the accepted OnTouchBegan.
    /// </summary>
    private int touchEndCancelCt = 10;
    private bool touchEndedTrg;
    private bool touch_begin;
    private Vector2 beginLoc = new Vector2(0,0);
    /// <summary>
    /// Upper bound on touchCt for passing moves to the parent; touchCt restarts at 0 on every
    /// accepted OnTouchBegan.
    /// </summary>
    private int parentMoveCancelCt = 8000000;

    /// <summary>
    /// Reading also clears the flag, so a second call returns false until another qualifying touch
    /// end; while inactive the flag is still cleared.
    /// </summary>
    public bool isTouchEndedTrg() 
	{
		bool val = touchEndedTrg;
		touchEndedTrg = false;
		if (isActive)
		{
			return val;
		}
		else
		{
			return false;
		}
	}
	public bool isTouchMoving()
	{
		if (isActive)
		{
			return touch_begin;
		}
		else
		{
			return false;
		}
	}
	
    /// <summary>
    /// Starts fully transparent and pushed back by z_hide, while zLocal keeps the original depth
    /// for Update to restore. Colliders are fetched only if the bottom border exists and has a
    /// BoxCollider.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        sprite = gameObject.GetComponent<exSprite>();
        sprite.color = color;
        zLocal = transform.localPosition.z;
        Util.SetLocalZ(transform, zLocal + z_hide);
        // Update reads parent.partsCount every frame, so this component is expected on the direct
        // transform parent.
        parent = gameObject.transform.parent.gameObject.GetComponent<GUISelectPanelBSPartsUD>();

        border = GUIFace.GetBorderBottom;
        if (border != null)
        {
            borderCollider = border.GetComponent<BoxCollider>();
            if (borderCollider != null)
            {
                myCollider = gameObject.GetComponent<BoxCollider>();
            }
        }
        bIsShowed = false;
    }

    GameObject border;
    BoxCollider borderCollider;
    BoxCollider myCollider;
    float y_position;
    bool bIsShowed;
    public override void ShowGUI()
    {
        // If any collider lookup failed, y_position keeps its previous value, which is 0 at first.
        base.ShowGUI();
        if (border != null && borderCollider != null && myCollider != null)
        {
            // Centres the button half its collider height above the bottom of the parent's view
            // rect, then 8 higher; e.g. yMin -200 and height 40 give -172.
            y_position = parent.ListWindowViewRect.yMin + myCollider.size.y / 2;

            y_position += 8;
        }
    }

    protected override void Update()
    {
        // Runs ShowGUI once, on the first frame, instead of in Awake.
        if (!bIsShowed)
        {
            ShowGUI();
            bIsShowed = true;
        }
        
        base.Update();

		// Fading is frozen during an accepted touch, so isActive stays true until OnTouchEnded
		// resets touch_begin.
		if (!touch_begin)
		{
			// At 0.1 per frame, alpha needs about ten frames below the threshold to become active,
			// but isActive drops on the first frame above it.
			if (scrollSpeed < activeThreshold)
			{
				if ( alpha < 1 )
				{
					alpha += alphaSpeed;
				}
				if ( alpha >= 1)
				{
					isActive = true;
					alpha = 1;
				}
			}
			else
			{
				isActive = false;
				if (alpha > 0)
				{
					alpha -= alphaSpeed;
				}
				if (alpha <= 0)
				{
					alpha = 0;
				}
			}
		}

        if (alpha > 0)
        {
            Util.SetLocalZ(transform, zLocal);
        }
        else
        {
            Util.SetLocalZ(transform, zLocal + z_hide);
        }

        color.a = alpha;
        sprite.color = color;

        // With no parts in the parent list, the button is parked far away at y 10000.
        if (parent.partsCount > 0)
        {
            Util.SetY(transform, y_position);
        }
        else
        {
            Util.SetY(transform, 10000);
        }
	}

	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if (!activeCollider)
		{
			return;
		}
		
		if ( null != parent )
		{
			parent.OnTouchBegan (touch, pos);
		}
		
		if ( ! isActive )
		{
			return;
		}
		
		touchCt = 0;
		touch_begin = true;
        base.OnTouchBegan(touch, pos);
        beginLoc = pos;

	}

	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		
		if (!activeCollider)
		{
			return;
		}

		//親にスクロールを送る
        if (null != parent)
        {
            // For example, a start y of 300 and a pos y of 250 give 50, and the move is passed on
            // only if the parent's scroll speed exceeds 50.
            Vector2 moved_distance = parent.GetStartLoc() - pos;
            if (parent.GetScrollSpeed() > moved_distance.y && touchCt < parentMoveCancelCt) 
			{
				parent.OnTouchMoved (touch, pos);
			}
        }
	

		if ( ! isActive )
		{
		    return;
		}
        if (!touch_begin)
        {
            return;
        }
        touchCt++;
        base.OnTouchMoved(touch, pos);
	}

    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if (!activeCollider)
		{
			return;
		}

        if (null != parent)
        {
            parent.OnTouchEnded(touch, pos, flag);
        }

		if ( ! isActive )
		{
			return;
		}

		// For example, 9 counted moves still make a tap, but 10 do not.
		if ( flag && touchCt < touchEndCancelCt)
		{
			touchEndedTrg = true;
		}

		base.OnTouchEnded (touch, pos, flag);
		touch_begin = false;
	}
}
