/*
 * Makes a list item for a GUISelectPanelROT that has no slide effect or pinning. It forwards each
 * touch event to the base collider when panelEnable is set and to the panel on its direct parent.
 * A touch's ended flag is kept only if a move arrived after the start and the finger ended within
 * 20 units of it.
 */
using UnityEngine;

public class GUIListPartROT : GUICollider
{
    public GUISelectPanelROT parent;
    private bool touchFlag;

    public bool panelEnable = true;

    private int _idx;
    public int IDX
    {
        get { return _idx; }
        set { _idx = value; }
    }

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Empty override, so nothing is done each frame.
    /// </summary>
    protected override void Update()
    {
    }

    public override void ShowGUI()
    {
        // Only the direct parent is searched; without a GUISelectPanelROT there, touches reach the
        // base collider only.
        parent = this.gameObject.transform.parent.gameObject.GetComponent<GUISelectPanelROT>();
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
            // Moves are always forwarded here, because this part has no IsSolid state.
            parent.OnTouchMoved(touch, pos);
        }

        touchFlag = false;
    }

    /// <summary>
    /// More than 20 units of travel, or no move since the start, gives false.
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


    Vector2 oldPos;

    public virtual void UpdateShowCard()
    {
    }
}
