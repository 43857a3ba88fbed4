/*
 * Horizontal counterpart of the vertical list panel. Parts cloned from one template are tracked in
 * partObjs and refreshed in Update, and a scroll bar thumb is sized and placed along x from
 * selectLoc between minLocate and maxLocate. A subclass calls InitBuid before adding parts with
 * AddBuidPart or InsertBuildPart. ShowGUI sets refreshPanel so the next Update refreshes all cards
 * once.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISelectPanelPartsLR : GUISelectPanelRawLR {

    [SerializeField]
    GameObject _selectParts;
    [SerializeField]
    GameObject _scrollBar;
    exSpriteBorder scrollBarPart;

    GUICollider _selectCollider;

    // 最大値
    protected int partsCount;

    // 内容の最初の位置
    public float verticalBorder = 32.0f;
    public float verticalMargin = 8.0f;
    public float horizontalBorder = 32.0f;
    public float horizontalMargin = 8.0f;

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
            // Keeps the cached collider matching the new template; a null template clears it.
            GetSelectCollider();
        }
    }

    protected GameObject scrollBar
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
    /// Caches and returns the template's GUICollider, or null when there is no template.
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

    protected override void Awake()
    {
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
            foreach (GUIListPartLR it in partObjs)
            {
                // Entries are destroyed without a null check, so every tracked part must still
                // exist when InitBuid runs.
                Destroy(it.gameObject);
            }
            partObjs = null;
        }

        // リストの初期化
        partObjs = new List<GUIListPartLR>();


        // ディメンション処理
        if (outPartObjs != null)
        {
            // リストの破棄
            foreach (GUIListPartLR it in outPartObjs)
            {
                Destroy(it.gameObject);
            }
            outPartObjs = null;
        }

        // リストの初期化
        outPartObjs = new List<GUIListPartLR>();

        // Only the thumb component is cached; the bar is not reparented here.
        if (_scrollBar != null)
        {
            // スクロールの初期化
            scrollBarPart = _scrollBar.GetComponent<exSpriteBorder>();
        }

    }
    // 内容物の追加
    protected GameObject AddBuidPart()
    {
        GameObject card = GameObject.Instantiate(selectParts) as GameObject;
        // Setting parent keeps the clone's world pose, and its local pose is not restored
        // afterwards.
        card.transform.parent = this.transform;

        // HACK: 種類に応じたPartを追加する
        if (partObjs != null)
        {
            GUIListPartLR script = card.GetComponent<GUIListPartLR>();
            if (script != null)
            {
                // IDX matches the part's list position at the time it is added; a clone without
                // GUIListPartLR is returned but not tracked.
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
            // Clamped to 0..Count; inserted parts get no IDX.
            if (loc < 0) loc = 0;
            if (loc > partObjs.Count) loc = partObjs.Count;

            GUIListPartLR script = card.GetComponent<GUIListPartLR>();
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
            // Clamped to 0..Count-1; an empty list gives -1 and the indexer throws.
            if (loc < 0) loc = 0;
            if (loc >= partObjs.Count) loc = partObjs.Count - 1;

            Destroy(partObjs[loc].gameObject);
            partObjs.RemoveAt(loc);
        }
    }

    public override void ShowGUI()
    {
        GetSelectCollider();

        base.ShowGUI();
        refreshPanel = true;
    }

    protected override void Update()
    {
        base.Update();

        // Cards update only when flagged, or while panelSpeed is at least 0.01 in either
        // direction. The first part follows ShowTop in PanelMode 1, and in other modes it is
        // hidden when ShowTop is false.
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

        // Unlike the vertical panel, the thumb is never hidden here, and the track always comes
        // from parent.
        if (scrollBarPart != null)
        {
            float currOfs;
            if (PanelMode == 1)
            {
                currOfs = scrollBarOfs;
            }
            else
            {
                currOfs = 0.0f;
            }

            // span is the visible track width, reduced by scrollBarOfs in PanelMode 1.
            float span = parent.listViewRect.xMax - (parent.listViewRect.xMin + currOfs);         // 表示range

            // The thumb width is span times span over (range plus span). For example, span 300 and
            // a range of 600 give viewAreaW 900 and a width of 100.
            float viewAreaW = (maxLocate - (minLocate - currOfs)) + (span);
            float barW = (span / viewAreaW) * span;

            scrollBarPart.width = barW;
            // selectLoc is not clamped here, so overscrolling moves the thumb past the ends of the
            // track.
            float barBasePos = (selectLoc - (minLocate - currOfs)) / viewAreaW;
            float basePos = -(parent.listViewRect.xMin + currOfs) - barBasePos * span - barW / 2.0f;
            Util.SetX(scrollBarPart.transform, basePos);
        }
    }

}
