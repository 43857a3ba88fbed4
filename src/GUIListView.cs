/*
 * Turns vertical drags into a scroll offset, selectLoc, which is written to this object's local Y
 * every frame. Touch moves shift the offset by the finger's delta and clamp it to
 * minLocate..maxLocate widened by verticalMoveBorder on both ends. While the base class reports no
 * touch movement, Update pulls any overshoot back and lets the last delta coast with friction.
 */
using System;
using UnityEngine;

public class GUIListView : GUICollider
{
    ///	垂直スクロールか？
    public bool isVertical = false;
    /// 垂直スクロール移動時の手前時の移動距離
    private float verticalMoveBorder_ = 0;
    ///リストビューのパーツ
    public GameObject listViewParts = null;

    ///	表示インデックス
    protected float selectLoc = 0.0f;

    ///    現在のスクロールの座標は固定か？
    public bool nonUpdateScrollPos = false;

    ///     親
    protected GUIListViewScreen parent = null;

    ///	リストビューの範囲
    protected Rect listViewRect;

    ///	パネルをタッチしたかどうか
    private bool touch_begin = false;
    ///	移動入力始点
    private Vector2 startLoc = new Vector2(0, 0);
    ///	スクロールスピード
    private float scrollSpeed = 0.0f;

    /// <summary>
    /// Setting this recomputes borderMinLocate and borderMaxLocate; writing verticalMoveBorder_
    /// directly would leave them stale.
    /// </summary>
    public float verticalMoveBorder {
        get {
            return verticalMoveBorder_;
        }
        set {
            verticalMoveBorder_ = value;
            calcMoveBorder();
        }
    }

    /// 最大出現位置
    private float maxLocate_ = 1000.0f;
    public float maxLocate {
        get {
            return maxLocate_;
        }
        set {
            maxLocate_ = value;
            calcMoveBorder();
        }
    }
    /// 最小出現位置
    private float minLocate_ = -1000.0f;
    public float minLocate {
        get {
            return minLocate_;
        }
        set {
            minLocate_ = value;
            calcMoveBorder();
        }
    }

    /// スクロール時の手前含めた最大出現位置
    protected float borderMaxLocate = 1000.0f;
    /// スクロール時の手前含めた最少出現位置
    protected float borderMinLocate = -1000.0f;

    /// <summary>
    /// With the defaults and a border of 160, the drag range becomes -1160 to 1160.
    /// </summary>
    private void calcMoveBorder() {
        borderMaxLocate = maxLocate_ + verticalMoveBorder_;
        borderMinLocate = minLocate_ - verticalMoveBorder_;
    }

    ///-----------------------------------------------------------------
    /// <summary>
    /// 初期化
    /// </summary>
    ///-----------------------------------------------------------------
    protected override void Awake() {
        base.Awake();
        parent = transform.parent.gameObject.GetComponent<GUIListViewScreen>();
        listViewRect = this.boundingRect;
        // Set through the property so the drag limits widen by 160; Update also divides by this
        // value.
        verticalMoveBorder = 160;
    }

    ///-----------------------------------------------------------------
    /// <summary>
    /// タッチ開始
    /// </summary>
    ///-----------------------------------------------------------------
    public override void OnTouchBegan(Touch touch, Vector2 pos)
    {
        if (!activeCollider) return;
        touch_begin = true;
        base.OnTouchBegan(touch, pos);
        // startLoc is replaced on every move, so each move applies only its own delta.
        startLoc = pos;
    }

    ///-----------------------------------------------------------------
    /// <summary>
    /// タッチ移動
    /// </summary>
    ///-----------------------------------------------------------------
    public override void OnTouchMoved(Touch touch, Vector2 pos)
    {
        if (!activeCollider) return;
        if (!touch_begin) return;
        base.OnTouchMoved(touch, pos);

        // 移動量判定
        scrollSpeed = startLoc.y - pos.y;
        // The offset follows the finger's y delta, and the same value stays in scrollSpeed as the
        // release momentum.
        selectLoc -= scrollSpeed;
        selectLoc = Mathf.Max(Mathf.Min(selectLoc, borderMaxLocate), borderMinLocate);
        startLoc = pos;
    }

    ///-----------------------------------------------------------------
    /// <summary>
    /// タッチ終了
    /// </summary>
    ///-----------------------------------------------------------------
    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        base.OnTouchEnded(touch, pos, flag);
        touch_begin = false;
    }

    ///-----------------------------------------------------------------
    /// <summary>
    /// 更新
    /// </summary>
    ///-----------------------------------------------------------------
    protected override void Update()
    {
        base.Update();

        // Spring-back and coasting run only while the base class reports no touch movement.
        if (!isTouchMoved) {
            //	摩擦
            if (selectLoc > maxLocate_) {
                // The push-down grows with the overshoot: at 1160 with max 1000 and border 160,
                // rate is 1 and the offset drops by 41; at 1080 it drops by 21.
                float rate = (selectLoc - maxLocate_) / verticalMoveBorder_;
                selectLoc -= rate * 40 + 1;
                
                if (selectLoc >= borderMaxLocate) {
                    scrollSpeed = 0;
                }
            }
            else if (selectLoc < minLocate_) {
                // The pull-up grows with the undershoot and, as above, adds 1 per frame.
                float rate = (minLocate_ - selectLoc) / verticalMoveBorder_;
                selectLoc += rate * 40 + 1;
                
                if (selectLoc <= borderMinLocate) {
                    scrollSpeed = 0;
                }
            }
            selectLoc -= scrollSpeed;
            // Friction removes 5% of |speed|^1.2 each frame while keeping the sign: a speed of 20
            // loses about 1.82 and becomes about 18.18, and speeds below 1 are zeroed.
            scrollSpeed = Math.Sign(scrollSpeed) * Math.Max(Math.Abs(scrollSpeed) - (float)Math.Pow(Math.Abs(scrollSpeed), 1.2f) * 0.05f, 0);
            if (Math.Abs(scrollSpeed) < 1) {
                scrollSpeed = 0;
            }
        	
        }
        
        Util.SetLocalY(gameObject.transform, selectLoc);
    }
    ///-----------------------------------------------------------------
    /// <summary>
    /// スクロールの割合を返す(0～1)
    /// </summary>
    ///-----------------------------------------------------------------
    public virtual float GetVerticalScrollPer() {
        // Maps minLocate to 0 and maxLocate to 1, so y 0 with the default -1000 to 1000 gives 0.5;
        // overshoot gives values outside 0 to 1.
        return (gameObject.transform.localPosition.y -  minLocate) / (maxLocate - minLocate);
    }
    public virtual float GetHorizontalScrollPer() {
        return (gameObject.transform.localPosition.x +  minLocate) / (width);

    }

}
