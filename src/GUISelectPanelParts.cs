/*
 * Lays out a vertical list panel built from copies of one template object. A subclass calls
 * InitBuid to clear old parts, then AddBuidPart or InsertBuildPart for each entry, then
 * FinishBuild to set the scroll bounds, start position and touch area. Parts are tracked in
 * partObjs. selectLoc, clamped between minLocate and maxLocate, is the scroll position that Update
 * turns into a scroll bar thumb size and place. Update also refreshes every card while
 * refreshPanel is set or while panelSpeed is at least 0.01 in either direction, and ShowGUI sets
 * that flag so a newly shown panel redraws once.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISelectPanelParts : GUISelectPanelRaw {

    /// <summary>
    /// Template object cloned for every list entry; its GUICollider height gives the row step used
    /// by SetSelectedIndex.
    /// </summary>
    [SerializeField]
    GameObject _selectParts;
    [SerializeField]
    GameObject _scrollBar;
    /// <summary>
    /// Cached by InitBuid from _scrollBar; while this is null, Update leaves the thumb alone.
    /// </summary>
    exSpriteBorder scrollBarPart;

    /// <summary>
    /// Background track object; InitBuid caches its exSpriteBorder, and Update sizes it to the full
    /// track.
    /// </summary>
    [SerializeField]
    GameObject _scrollBarBG;
    exSpriteBorder scrollBarBGPart;

    GUICollider _selectCollider;

    // 内容の最初の位置
    public float verticalBorder = 32.0f;
    public float verticalMargin = 8.0f;
    public float horizontalBorder = 32.0f;
    public float horizontalMargin = 8.0f;
    public float verticalScrollBorder = 16.0f;

    /// <summary>
    /// Extra amount added to the yMin end of the scroll track, which shortens it; the background is
    /// moved by half this amount so it stays centred on the shortened track.
    /// </summary>
    public float ParamPartsOfs = 0.0f;

    /// <summary>
    /// Set by ShowGUI and cleared by Update after one pass that refreshes every card.
    /// </summary>
    bool refreshPanel = true;

    public GameObject selectParts
    {
        get
        {
            return _selectParts;
        }
        set
        {
            _selectParts = value;
            // Keeps the cached collider in step with the new template; a null template clears it.
            GetSelectCollider();
        }
    }

    public GameObject scrollBar
    {
        get
        {
            return _scrollBar;
        }
        set
        {
            _scrollBar = value;
        }
    }

    public GameObject scrollBarBG
    {
        get
        {
            return _scrollBarBG;
        }
        set
        {
            _scrollBarBG = value;
        }
    }

    public GUICollider selectCollider
    {
        get
        {
            if (_selectCollider == null)
            {
                // _selectColliderが取得できていなかったら
                // 取得を行う
                GetSelectCollider();
            }
            return _selectCollider;
        }
    }

    /// <summary>
    /// Reads the GUICollider from the template, caches it and returns it, or clears the cache when
    /// no template is set.
    /// </summary>
    private GUICollider GetSelectCollider()
    {
        if (_selectParts != null)
        {
            _selectCollider = _selectParts.GetComponent<GUICollider>();
            return _selectCollider;
        }
        _selectCollider = null;
        return null;
    }


    GameObject _TopBorder;
    GameObject _BottomBorder;

    /// <summary>
    /// Chooses the scroll limit FinishBuild starts at (Top gives minLocate, Bottom gives maxLocate,
    /// Center gives zero) and the alignment used when the list fits on screen.
    /// </summary>
    [SerializeField]
    StartType _StartPointBase;

    /// <summary>
    /// Half the size passed to FinishBuild; it is used for the scroll bounds and the touch collider
    /// height.
    /// </summary>
    float _ListHalfSize;

    private enum StartType {
        Top,
        Center,
        Bottom,
    }

    public GameObject TopBorder
    {
        set
        {
            _TopBorder = value;
        }
    }

    public GameObject BottomBorder
    {
        set
        {
            _BottomBorder = value;
        }
    }

    public void SetSelectedIndex(int _index, float fOffset = 0.0f)
    {
        // One row is the template height plus the gap. For example, height 100 and margin 8 give a
        // step of 108, so index 3 from minLocate 0 lands at 324, which is then clamped down to
        // maxLocate if that is smaller.
        float step = selectCollider.height + verticalMargin ;

        selectLoc = minLocate + step * _index  + fOffset;
        if (maxLocate < selectLoc)
        {
            selectLoc = maxLocate;
        }
        if (minLocate > selectLoc)
        {
            selectLoc = minLocate;
        }
    }

    public GameObject GetOnePart(int idx)
    {
        // Indexes partObjs directly, so idx must be within 0..Count-1; List throws otherwise.
        return partObjs[idx].gameObject;
    }

    protected override void Awake()
    {
        // The collider is cached before the base class initialises.
        GetSelectCollider();
        base.Awake();
    }

    /// <summary>
    /// ビルドする前の諸々の初期化処理
    /// </summary>
    protected void InitBuid()
    {
        // ディメンション処理
        if (partObjs != null)
        {
            // リストの破棄
            foreach (GUIListPart it in partObjs)
            {
                // Null entries, including parts whose objects Unity has already destroyed, are
                // skipped.
                if (it != null)
                {
                    Destroy(it.gameObject);
                }
            }
            partObjs = null;
        }

        // リストの初期化
        partObjs = new List<GUIListPart>();


        // ディメンション処理
        if (outPartObjs != null)
        {
            // リストの破棄
            foreach (GUIListPart it in outPartObjs)
            {
                if (it != null)
                {
                    Destroy(it.gameObject);
                }
            }
            outPartObjs = null;
        }

        // リストの初期化
        outPartObjs = new List<GUIListPart>();

        if (_scrollBar != null)
        {
            // スクロールの初期化
            if (_scrollBar.transform.parent == this.transform)
            {
                // Only a bar placed directly under the panel is moved up to the panel's parent, so
                // it is no longer a child of the panel; a bar elsewhere in the hierarchy stays
                // where it is.
                _scrollBar.transform.parent = transform.parent;
            }

            scrollBarPart = _scrollBar.GetComponent<exSpriteBorder>();
        }

        if (_scrollBarBG != null)
        {
            // スクロールの初期化
            if (_scrollBarBG.transform.parent == this.transform)
            {
                _scrollBarBG.transform.parent = transform.parent;
            }
            scrollBarBGPart = _scrollBarBG.GetComponent<exSpriteBorder>();
        }

    }

    // 内容物の追加
    protected GameObject AddBuidPart(bool posLocalTrans = false)
    {
        GameObject card = GameObject.Instantiate(selectParts) as GameObject;

        // The local pose is read from the fresh clone before reparenting, because setting
        // transform.parent keeps the world pose and so changes these local values.
        Vector3 pos = card.transform.localPosition;
        Quaternion rota = card.transform.localRotation; 
        Vector3 scale = card.transform.localScale;

        card.transform.parent = this.transform;

        // With posLocalTrans, the clone gets back the template's local position, rotation and
        // scale, now relative to the panel.
        if (posLocalTrans)
        {
            card.transform.localPosition = pos;
            card.transform.localRotation = rota;
            card.transform.localScale = scale;
        }

        // HACK: 種類に応じたPartを追加する
        if (partObjs != null)
        {
            GUIListPart script = card.GetComponent<GUIListPart>();
            if (script != null)
            {
                // IDX is the count before the add, so it equals the part's index in partObjs. A
                // clone without GUIListPart is still parented and returned but is not tracked.
                script.IDX = partObjs.Count;
                partObjs.Add(script);
            }
        }
        
        return card;
    }
    


    // 内容物の追加
    protected GameObject InsertBuildPart(int loc)
    {
        GameObject card = GameObject.Instantiate(selectParts) as GameObject;
        card.transform.parent = this.transform;

        // HACK: 種類に応じたPartを追加する
        if (partObjs != null)
        {
            // loc is clamped to 0..Count, so Count appends at the end. Unlike AddBuidPart, this
            // sets no IDX and leaves the IDX of later parts unchanged.
            if (loc < 0) loc = 0;
            if (loc > partObjs.Count) loc = partObjs.Count;

            GUIListPart script = card.GetComponent<GUIListPart>();
            if (script != null)
            {
                partObjs.Insert(loc, script);
            }
        }

        return card;
    }

    // 内容物の削除
    protected void RemoveAtPart(int loc)
    {

        if (partObjs != null)
        {
            // loc is clamped into 0..Count-1, so out-of-range values remove the first or last
            // part; with an empty list loc becomes -1 and the indexer throws.
            if (loc < 0) loc = 0;
            if (loc >= partObjs.Count) loc = partObjs.Count - 1;

            Destroy(partObjs[loc].gameObject);
            partObjs.RemoveAt(loc);
        }
    }



    public override void ShowGUI()
    {
        // Re-reads the collider from the current template. refreshPanel is set after the base call
        // so the next Update refreshes all cards.
        GetSelectCollider();

        base.ShowGUI();
        refreshPanel = true;
    }

    protected override void Update()
    {
        base.Update();

        // Cards are refreshed only when asked, or while the panel moves at 0.01 or more in either
        // direction, so a resting panel does not redraw every frame.
        if (refreshPanel || panelSpeed >= 0.01f || panelSpeed <= -0.01f)
        {
            // フラグの初期化
            refreshPanel = false;

            // ディメンション処理
            if (partObjs != null)
            {
                // カードをすべて更新する
                for (int i = 0; i < partObjs.Count; i++)
                {
                    // Topの表示チェック
                    if (PanelMode == 1 && i == 0)
                    {
                        // In PanelMode 1 the first part is only shown or hidden by ShowTop and
                        // never gets UpdateShowCard.
                        if (ShowTop)
                        {
                            partObjs[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            partObjs[i].gameObject.SetActive(false);
                        }
                    }
                    // Bottomの表示チェック（下は常に非表示）
                    else if (i == 0 && !ShowTop)
                    {
                        // In other modes the first part is hidden when ShowTop is false; when
                        // ShowTop is true it is updated like the rest.
                        partObjs[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        // カードを更新
                        partObjs[i].UpdateShowCard();
                    }
                }
            }
        }
        
        if (scrollBarPart != null)
        {
            // The thumb is hidden while GUIMain runs its in or out effect, and when there are no
            // parts.
            if (GUIMain.runingInEffect || GUIMain.runingOutEffect || partsCount <= 0)
            {
                scrollBarPart.gameObject.SetActive(false);
            }
            else
            {
                scrollBarPart.gameObject.SetActive(true);
                
                float currOfs;
                // Only PanelMode 1 shifts the track by scrollBarOfs.
                if (PanelMode == 1)
                {
                    currOfs = scrollBarOfs;
                }
                else
                {
                    currOfs = 0.0f;
                }
                float yMax , yMin;
                // The track limits come from parent's listViewRect, or from parent2's when parent
                // is null. They are inset by verticalScrollBorder at both ends and by
                // ParamPartsOfs at yMin.
                if (parent == null)
                {
                    yMax = parent2.listViewRect.yMax - verticalScrollBorder;
                    yMin = parent2.listViewRect.yMin + verticalScrollBorder + ParamPartsOfs;
                }
                else
                {
                    yMax = parent.listViewRect.yMax - verticalScrollBorder;
                    yMin = parent.listViewRect.yMin + verticalScrollBorder + ParamPartsOfs;
                }
                float span = yMax - (yMin + currOfs);         // 表示range

                // viewAreaH is the scroll range plus the visible track, so barH/span equals
                // span/viewAreaH. For example, span 400 and a range of 600 give viewAreaH 1000 and
                // a thumb 160 high.
                float viewAreaH = (maxLocate - (minLocate - currOfs)) + (span);
                float barH = (span / viewAreaH) * span;

                scrollBarPart.height = barH;
                // selectLoc is clamped into the shifted range so overscrolling cannot push the
                // thumb off the track; barBasePos is the fraction of viewAreaH the position has
                // travelled.
                float baseLoc = Mathf.Min(Mathf.Max(selectLoc, minLocate - currOfs), maxLocate - currOfs);
                float barBasePos = (baseLoc - (minLocate - currOfs)) / viewAreaH;
                // Positions are negated, and the thumb centre sits half its height below its
                // leading edge. Continuing the example with yMin 0: selectLoc 300 gives fraction
                // 0.3 and y = -0 - 120 - 80 = -200, and selectLoc 600 puts the thumb's far end at
                // -400, the end of the track.
                float basePos = -(yMin + currOfs) - barBasePos * span - barH / 2.0f;
                Util.SetY(scrollBarPart.transform, basePos);
            }
        }

        if (scrollBarBGPart != null)
        {
            if (GUIMain.runingInEffect || GUIMain.runingOutEffect || partsCount <= 0)
            {
                scrollBarBGPart.gameObject.SetActive(false);
            }
            else
            {
                scrollBarBGPart.gameObject.SetActive(true);
                
                float currOfs;
                if (PanelMode == 1)
                {
                    currOfs = scrollBarOfs;
                }
                else
                {
                    currOfs = 0.0f;
                }
                float yMax, yMin;
                if (parent == null)
                {
                    yMax = parent2.listViewRect.yMax - verticalScrollBorder;
                    yMin = parent2.listViewRect.yMin + verticalScrollBorder + ParamPartsOfs;
                    // Centres the background on the shortened track.
                    Util.SetY(scrollBarBGPart.transform, -parent2.listViewRect.center.y - (ParamPartsOfs / 2.0f));
                }
                else
                {
                    yMax = parent.listViewRect.yMax - verticalScrollBorder;
                    yMin = parent.listViewRect.yMin + verticalScrollBorder + ParamPartsOfs;
                    Util.SetY(scrollBarBGPart.transform, -parent.listViewRect.center.y - (ParamPartsOfs / 2.0f));
                }
                float span = (yMax - (yMin + currOfs));

                // The background always spans the full track length.
                float barH = span;

                scrollBarBGPart.height = barH;
            }
        }

    }

    public void FinishBuild( float _hsize )
    {
        // The steps below run in this order because the start position reads the bounds that
        // InitMinMaxLocation sets.
        _ListHalfSize = _hsize / 2.0f ;

        InitMinMaxLocation();
        SetupPanelStartPosition();

        UpdateColliderArea();

    }

    void UpdateColliderArea()
    {
        BoxCollider _collider = this.GetComponent<BoxCollider>();
        if (_collider != null)
        {
            Vector3 _sz = _collider.size;
            // The touch collider covers the whole list height plus 1000 units; x and z are left as
            // they were.
            _sz.y = _ListHalfSize * 2.0f  + 1000.0f;
            _collider.size = _sz;
        }
    }

    void SetupPanelStartPosition()
    {
        // 0.0f 真ん中、より上、Borderに接する位置。。
        float _point = 0.0f;
        // Center keeps 0.
        if (_StartPointBase == StartType.Bottom)
        {
            _point = maxLocate;
        }
        if (_StartPointBase == StartType.Top)
        {
            _point = minLocate;
        }
        SelectLoc = _point;

    }

    void InitMinMaxLocation()
    {
        float _ScreenHeight = 0.0f;
        float _BottomScreenPosY = 0.0f;
        float _TopScreenPosY = 0.0f;
        BoxCollider _boxCollider = null;

        // The bottom edge is the top face of BottomBorder's BoxCollider (its world y plus half its
        // height). It falls back to -Screen.height/2 when there is no border or the border has no
        // BoxCollider.
        if (_BottomBorder != null)
        {
            _boxCollider = _BottomBorder.collider as BoxCollider;
        }
        if (_boxCollider != null)
        {
            // Colliderの範囲を利用する。。
            _BottomScreenPosY = _BottomBorder.transform.position.y + _boxCollider.extents.y ;
        }
        else
        {
            // 端っこ..
            _BottomScreenPosY = (float)Screen.height / 2.0f * -1.0f ;
        }

        _boxCollider = null;
        if (_TopBorder != null)
        {
            _boxCollider = _TopBorder.collider as BoxCollider;
        }
        // Likewise, the top edge is the bottom face of TopBorder's box, or Screen.height/2 as a
        // fallback.
        if (_boxCollider != null)
        {
            // Colliderの範囲を利用する。。
            _TopScreenPosY = _TopBorder.transform.position.y - _boxCollider.extents.y;
        }
        else
        {
            // 端っこ..
            _TopScreenPosY = (float)Screen.height / 2.0f;
        }

        // 画面上の表示可能領域 <= 100% //
        _ScreenHeight = _TopScreenPosY - _BottomScreenPosY;

        // When the list is shorter than the space, minLocate becomes TopScreenPosY minus the half
        // size for Top, or BottomScreenPosY plus it for Bottom, and maxLocate is 0.01 above it.
        // For Center neither branch runs, so minLocate keeps its old value.
        if (height < _ScreenHeight)
        {
            if (_StartPointBase == StartType.Top)
            {
                // 下に寄せる
                minLocate = _BottomScreenPosY - _ListHalfSize + _ScreenHeight ;
            }
            if (_StartPointBase == StartType.Bottom)
            {
                // 上に寄せる
                minLocate = _TopScreenPosY + _ListHalfSize - _ScreenHeight;
            }
            maxLocate = minLocate + 0.01f;
        }
        else
        {
            // Otherwise the range runs from TopScreenPosY minus the half size to BottomScreenPosY
            // plus it. For example, borders at 300 and -300 with a half size of 500 give
            // -200..200, a travel of 400, which is the list height minus the space.
            minLocate = _BottomScreenPosY - _ListHalfSize + _ScreenHeight;
            maxLocate = _TopScreenPosY  + _ListHalfSize - _ScreenHeight;
        }

    }
    
}
