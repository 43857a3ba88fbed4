/*
 * Tracks two touch states: a hold flag that is true from touch begin until touch end, and a
 * one-frame push flag set on touch begin.
 */
using UnityEngine;

public class GUIColliderEvoDesc : GUICollider
{
    private bool m_bIsPressHold;
    private bool m_bIsPressedPush;
    public override void OnTouchBegan(Touch touch, Vector2 pos)
    {
        base.OnTouchBegan(touch, pos);
        m_bIsPressHold = true;
        m_bIsPressedPush = true;
    }
    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        base.OnTouchEnded(touch, pos, flag);
        m_bIsPressHold = false;
    }
    protected override void Update()
    {
        base.Update();
        // Clearing the flag here means IsPressedPush reports true only between a touch begin and
        // this component's next Update.
        m_bIsPressedPush = false;
    }
    public bool IsPressedHold()
    {
        return m_bIsPressHold;
    }
    public bool IsPressedPush()
    {
        return m_bIsPressedPush;
    }
}
