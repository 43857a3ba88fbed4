/*
 * Makes a list item that can play a one-time slide-in and that passes touches to a parent
 * collider. HideStartEfc pushes the item 680 units right, and the next Update builds a keyframe
 * slide back to the recorded x and starts it. The slide's delay grows the further the item sits
 * below a border read from GUIFaceIndicator. While the slide runs, each frame moves the transform,
 * passes the position to SetOriginalPos and copies the frame colour into EfcColor. Touch events go
 * to the base collider and to the GUICollider found by ShowGUI, and TouchDistance decides whether
 * the ended flag is kept.
 */
using UnityEngine;

public class GUIListPart : GUICollider
{
    public GUICollider parent;
    /// <summary>
    /// Set when a touch begins and cleared by any move event; TouchDistance treats a flag that is
    /// still set as a failed check.
    /// </summary>
    private bool touchFlag;

    public bool panelEnable = true;
    /// <summary>
    /// When true, move events are not forwarded to the parent.
    /// </summary>
    private bool bIsSolid = false;
    private int _idx;

    private Vector3 solidOfsPos = new Vector3(0f, 0f, 0f);

    private bool slideEffectStart_ = false;
    private float OrgPosX;
    private bool hideForEffect = false;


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
    /// Records the current x as the place the slide will end and moves the item 680 units right, so
    /// x 0 becomes 680. SetOriginalPos is given the shifted position. Passing false only clears the
    /// flag and leaves the position as it is.
    /// </summary>
    public void HideStartEfc( bool hide )
    {
        hideForEffect = hide ;
        if ( hideForEffect == true )
        {
            OrgPosX = transform.localPosition.x ;

            Vector3 v = transform.localPosition ;
            v.x = OrgPosX + HidePosOfsX ;
            transform.localPosition = v ;

            SetOriginalPos( this.transform.localPosition ) ;
        }
    }

    /// <summary>
    /// The delay is (borderTop.y - 180 - item.y) / 500, clamped to zero. With the border at y 400
    /// and the item at -280, it is (220 + 280) / 500 = 1. Items above the adjusted border get zero,
    /// and so do items below -borderTop.y: at -450 the delay is 0, not 1.34.
    /// </summary>
    private void SetUpStartEfc()
    {
        float delay = 0f ;
        if ( ( GUIFaceIndicator.GetBorderTop != null ) )
        {
            float boarderY = GUIFaceIndicator.GetBorderTop.transform.position.y + borderAdj ;

            delay = boarderY - this.gameObject.transform.position.y ;
            delay /= delayTimeDiv ;

            if ( delay < 0f )
            {
                delay = 0f ;
            }

            // ボーダーのさらに下にいる場合はNG
            if ( this.gameObject.transform.position.y < -GUIFaceIndicator.GetBorderTop.transform.position.y )
            {
                delay = 0f ;
            }

        }

        EFFECT_BASE_KEY_FRAME[] kft = EffectKeyFrame.GetTagSlideKeys( OrgPosX + HidePosOfsX, OrgPosX, delay );
        slideEffectBase_.efSetKeyFrameTbl( kft );
        slideEffectBase_.efSetLoopCt( 1 );
        slideEffectBase_.efInit();
        // The effect is left initialised but stopped; Update starts it straight after this call.
        slideEffectBase_.efStop();
    }

    /// <summary>
    /// Cached active state that starts false whatever the object's real state, so Active(false)
    /// does nothing until ForceActive or Active(true) brings the cache in line.
    /// </summary>
    bool isActive = false ;
    public void ForceActive( bool flg )
    {
        gameObject.SetActive( flg ) ;
        isActive = flg ;
    }

    public void Active( bool flg )
    {
        if ( isActive != flg )
        {
            this.gameObject.SetActive( flg ) ;
            isActive = flg ;
        }
    }

    // Update is called once per frame
    protected override void Update()
    {
        // slideEffectStart_ is never cleared, so the slide is set up and started at most once for
        // each instance.
        if (hideForEffect == true && slideEffectStart_ == false )
        {
            SetUpStartEfc();

            slideEffectBase_.efStart();
            slideEffectStart_ = true ;
        }

        if (slideEffectBase_ != null && slideEffectBase_.efIsEnd() == false)
        {
            slideEffectBase_.efTransform(this.gameObject.transform);
            // Each animated step is also passed to SetOriginalPos, as HideStartEfc does for the
            // hidden position.
            SetOriginalPos(this.gameObject.transform.localPosition);

            EFFECT_BASE_KEY_FRAME d = slideEffectBase_.getCurFrameValue();

            efcColor.r = d.col_r;
            efcColor.g = d.col_g;
            efcColor.b = d.col_b;
            efcColor.a = slideEffectBase_.EFC_NORMALIZE_TM(d.col_a, 0.1f, 1.0f);

            // The frame values are read before efUpdate advances the effect, so what is applied is
            // the current frame.
            slideEffectBase_.efUpdate();
        }
    }

    public override void ShowGUI()
    {
        // Searches the parent, then the grandparent, then the great-grandparent for a GUICollider
        // and keeps the first one found. Each level it reaches must exist, and parent stays null
        // if none of them has one.
        parent = this.gameObject.transform.parent.gameObject.GetComponent<GUICollider>();

        if (parent == null)
        {
            parent = this.gameObject.transform.parent.parent.gameObject.GetComponent<GUICollider>();
        }

        if (parent == null)
        {
            parent = this.gameObject.transform.parent.parent.parent.gameObject.GetComponent<GUICollider>();
        }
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
    /// Gives true only if at least one move event arrived after the touch began and the end point
    /// is within 20 units of the start. After a move, ending 15 units away gives true and ending 25
    /// units away gives false.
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

        // The caller's flag is kept only when TouchDistance also passes, and this combined value
        // goes to both the base and the parent.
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
    /// Start position of the current touch, written in OnTouchBegan.
    /// </summary>
    Vector2 oldPos;

    /// <summary>
    /// Empty hook for subclasses.
    /// </summary>
    public virtual void UpdateShowCard()
    {
    }

    // child_id:テキストラベルの親の自分からみたパス
    // text:表示したいテキスト
    protected void SetChildText(string child_id, string text)
    {
        // Does nothing if the path finds no child or if that child has no exSpriteFont.
        Transform tt = transform.Find(child_id);

        if (tt)
        {
            exSpriteFont f = tt.gameObject.GetComponent<exSpriteFont>();
            if (f)
            {
                f.text = text;
            }

        }    
    }
}
