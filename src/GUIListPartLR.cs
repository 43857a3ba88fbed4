/*
 * Makes a list item for a GUISelectPanelLR with the same one-time slide-in as the general list
 * part. HideStartEfc pushes the item 680 units right, and the next Update builds a keyframe slide
 * back to the recorded x, delayed by the item's distance below the GUIFaceIndicator border. The
 * slide runs to its end, copying each frame's colour into EfcColor. While IsSolid is set, Update
 * also rewrites the position to SolidOfsPos every frame. Touch events go to the base collider and
 * the panel, and the ended flag is kept only if it passes TouchDistance.
 */
using UnityEngine;

public class GUIListPartLR : GUICollider
{
    public GUISelectPanelLR parent;
    private bool touchFlag;

    public bool panelEnable = true;
    /// <summary>
    /// When true, Update pins the item at SolidOfsPos and move events are kept from the panel.
    /// </summary>
    private bool bIsSolid = false;
    private int _idx;

    private Vector3 solidOfsPos = new Vector3(0f, 0f, 0f);

    bool slideEffectStart_ = false;
    float OrgPosX;
    bool hideForEffect = false;


    private float delayTimeDiv = 500f;
    private float borderAdj = -180f; // とりあえずソート開始位置まで

    private float HidePosOfsX = 680f;

    private Color efcColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    private EffectBase slideEffectBase_ = new EffectBase();

    public bool IsSolid
    {
        get { return bIsSolid; }
        set { bIsSolid = value; }
    }
    public Vector3 SolidOfsPos
    {
        get { return solidOfsPos; }
        set { solidOfsPos = value; }
    }
    public int IDX
    {
        get { return _idx; }
        set { _idx = value; }
    }

    public Color EfcColor
    {
        get { return efcColor; }
    }


    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Moves the item 680 units right of its current x and remembers that x as the slide's end;
    /// passing false only clears the flag.
    /// </summary>
    public void HideStartEfc(bool hide)
    {
        hideForEffect = hide;
        if (hideForEffect == true)
        {
            OrgPosX = transform.localPosition.x;

            Vector3 v = transform.localPosition;
            v.x = OrgPosX + HidePosOfsX;
            transform.localPosition = v;

            SetOriginalPos(this.transform.localPosition);
        }
    }

    /// <summary>
    /// The delay is (borderTop.y - 180 - item.y) / 500, clamped to zero, so a border at 400 and an
    /// item at -280 give 1. An item below -borderTop.y, such as -450, gets zero.
    /// </summary>
    private void SetUpStartEfc()
    {
        float delay = 0f;
        if ((GUIFaceIndicator.GetBorderTop != null))
        {
            float boarderY = GUIFaceIndicator.GetBorderTop.transform.position.y + borderAdj;

            delay = boarderY - this.gameObject.transform.position.y;
            delay /= delayTimeDiv;

            if (delay < 0f)
            {
                delay = 0f;
            }

            // ボーダーのさらに下にいる場合はNG
            if (this.gameObject.transform.position.y < -GUIFaceIndicator.GetBorderTop.transform.position.y)
            {
                delay = 0f;
            }

        }

        EFFECT_BASE_KEY_FRAME[] kft = EffectKeyFrame.GetTagSlideKeys(OrgPosX + HidePosOfsX, OrgPosX, delay);
        slideEffectBase_.efSetKeyFrameTbl(kft);
        slideEffectBase_.efSetLoopCt(1);
        slideEffectBase_.efInit();
        slideEffectBase_.efStop();
    }

    protected override void Update()
    {
        // The pinning happens before the slide step, so a running slide transforms the item after
        // it has been pinned in the same frame.
        if (IsSolid == true)
        {
            Util.SetX(this.transform, SolidOfsPos.x);
            Util.SetY(this.transform, SolidOfsPos.y);
            Util.SetZ(this.transform, SolidOfsPos.z);
        }
        // Runs once for each instance, because slideEffectStart_ is never reset.
        if (hideForEffect == true && slideEffectStart_ == false)
        {
            SetUpStartEfc();

            slideEffectBase_.efStart();
            slideEffectStart_ = true;
        }

        // There is no null check here; the effect object is created with the field and never
        // replaced in this class.
        if (slideEffectBase_.efIsEnd() == false)
        {
            slideEffectBase_.efTransform(this.gameObject.transform);
            SetOriginalPos(this.gameObject.transform.localPosition);

            EFFECT_BASE_KEY_FRAME d = slideEffectBase_.getCurFrameValue();

            efcColor.r = d.col_r;
            efcColor.g = d.col_g;
            efcColor.b = d.col_b;
            efcColor.a = slideEffectBase_.EFC_NORMALIZE_TM(d.col_a, 0.1f, 1.0f);

            slideEffectBase_.efUpdate();
        }
    }

    public override void ShowGUI()
    {
        // Only the direct parent is searched. If it has no GUISelectPanelLR, parent is null and
        // touches reach the base collider only.
        parent = this.gameObject.transform.parent.gameObject.GetComponent<GUISelectPanelLR>();
    }

    public override void OnTouchBegan(Touch touch, Vector2 pos)
    {
        if (activeCollider == false)
        {
            return;
        }
        if (panelEnable == true)
        {
            base.OnTouchBegan(touch, pos);
        }

        if (parent != null)
        {
            parent.OnTouchBegan(touch, pos);
        }

        touchFlag = true;
        oldPos = pos;
    }

    public override void OnTouchMoved(Touch touch, Vector2 pos)
    {
        if (activeCollider == false)
        {
            return;
        }
        if (panelEnable == true)
        {
            base.OnTouchMoved(touch, pos);
        }

        if (parent != null)
        {
            if (IsSolid == false)
            {
                parent.OnTouchMoved(touch, pos);
            }
        }

        touchFlag = false;
    }

    /// <summary>
    /// Gives true only when the touch ends within 20 units of its start and a move event arrived
    /// after the start.
    /// </summary>
    protected bool TouchDistance(Vector2 pos)
    {
        Vector2 len = oldPos - pos;
        float dis = len.magnitude;

        if (dis > 20.0f || touchFlag == true)
        {
            return false;
        }
        return true;
    }

    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        if (activeCollider == false)
        {
            return;
        }

        // The combined flag is passed on to both the base collider and the panel.
        flag = TouchDistance(pos) && flag;

        if (panelEnable == true)
        {
            base.OnTouchEnded(touch, pos, flag);
        }

        if (parent != null)
        {
            parent.OnTouchEnded(touch, pos, flag);

        }
    }


    /// <summary>
    /// Start position of the current touch.
    /// </summary>
    Vector2 oldPos;

    /// <summary>
    /// Empty hook for subclasses.
    /// </summary>
    public virtual void UpdateShowCard()
    {
    }
}
