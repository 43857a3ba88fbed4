/*
 * Lays out one friend entry per distinct UserId as a vertical, centred stack, and lets the list be
 * reordered later without rebuilding it. AllBuild creates the parts and fills sortWark with each
 * user's build index, so it must run before ResetBuild, which looks every UserId up there and
 * moves the existing parts into the new order. AllBuild also derives the scroll limits from
 * parent2's view rect and clamps selectLoc between them. It then calls IconDisplayAtt to pick the
 * one monster stat, if any, that each entry shows for the chosen sort. The screen-point helpers
 * turn a pointer position into a slot index and back into a world position.
 */
using System.Collections.Generic;
using UnityEngine;

/****************
 フレンド機能
 ****************/

/// <summary>
/// ステージ選択フレンド機能
/// </summary>
public class GUISelectPanelStageFriend : GUISelectPanelParts
{
    /// <summary>
    /// リストパーツ
    /// </summary>
    private List<GUIListPartsStageFriend> listparts;

    // ロケーション
    private Vector2 nowPostion = new Vector2();
    private Vector2 beganPostion = new Vector2();
    /// <summary>
    /// One-shot request: while true, the next limit calculation snaps selectLoc to minLocate and
    /// then clears the flag.
    /// </summary>
    public bool initLocation { get; set; }


    // ソート用の検索ワーク
    private Dictionary<int, int> sortWark = new Dictionary<int, int>();

    protected override void InitChild(Transform tran)
    {
        base.InitChild(tran);
    }

    public override void ShowGUI()
    {
        base.ShowGUI();
    }

    public override void OnTouchBegan(Touch touch, Vector2 pos)
    {
        // While activeCollider is false the whole touch is dropped, including the base handler, so
        // nowPostion and beganPostion keep their last values.
        if (!activeCollider)
            return;
        nowPostion = pos;
        beganPostion = pos;
        base.OnTouchBegan(touch, pos);
    }

    public override void OnTouchMoved(Touch touch, Vector2 pos)
    {
        if (!activeCollider)
            return;
        nowPostion = pos;
        base.OnTouchMoved(touch, pos);
    }

    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        if (!activeCollider)
            return;
        nowPostion = pos;
        base.OnTouchEnded(touch, pos, flag);
    }

    /// <summary>
    /// Moves the parts built by the last AllBuild into the order given by datas, one slot per entry
    /// from the top, and resets their scale. Only positions and scale change; listparts, partsCount
    /// and the scroll limits stay as AllBuild left them.
    /// </summary>
    public void ResetBuild(List<DungeonFellowListItem> datas)
    {
        // コライダーチェック
        if (selectCollider != null)
        {
            // Same layout as AllBuild, e.g. collider height 100, margin 10, border 20 and 3 parts
            // give height 110, bheight 370 and a first y of 185 - 20 - 55 = 110, so the parts sit
            // at 110, 0 and -110.
            float height = selectCollider.height + verticalMargin ;
            float bheight = ((float)partsCount * height) + (verticalBorder * 2);

            float y = ((bheight / 2.0f) - verticalBorder) - (height / 2.0f);

            int i = 0;

            foreach (var wdata in datas)
            {
                // Every UserId in datas must have been built by the last AllBuild; otherwise the
                // Dictionary indexer throws KeyNotFoundException.
                GameObject partPanel = GetOnePart(sortWark[wdata.UserId]);
                partPanel.transform.localPosition = new Vector3(-10.0f, y, -10.0f);
                partPanel.transform.localScale = Vector3.one;
                y -= height;
                i++;
            }
        }
    }

    /// <summary>
    /// Rebuilds the whole list from datas, with scrolling off during the tutorial. It records each
    /// user's part index in sortWark, sets the content height and scroll limits, and finally
    /// applies the stat display for sortid.
    /// </summary>
    public void AllBuild(List<DungeonFellowListItem> datas, int sortid)
    {
        // チュートリアル時はスクロール不可設定
        if (GUIScreenStageCommon.isTutorial == true)
        {
            EnableScroll = false;
        }
        else
        {
            EnableScroll = true;
        }

        InitBuid();
        // partsCount counts every entry in datas, including any skipped below as a repeated
        // UserId, and the stack height is sized from it.
        partsCount = datas.Count;
        // パーツリスト作り直し

        // ソートワーク
        sortWark.Clear();

        if (listparts == null)
        {
            listparts = new List<GUIListPartsStageFriend>();
        }
        else
        {
            listparts.Clear();
        }

        // コライダーチェック
        if (selectCollider != null)
        {
            float height = selectCollider.height + verticalMargin;
            float bheight = ((float)partsCount * height) + (verticalBorder * 2);

            float y = ((bheight / 2.0f) - verticalBorder) - (height / 2.0f);

            int i = 0;

            foreach (var wdata in datas)
            {
                // 二重にならないように回避
                if (sortWark.ContainsKey(wdata.UserId) == true)
                    continue;

                // A skipped duplicate advances neither i nor y, so the parts built stay contiguous
                // and their indices match their slots.
                GameObject partPanel = AddBuidPart(true);
                partPanel.SetActive(true);
                partPanel.name = i.ToString() + ":" + wdata.UserName;
                partPanel.transform.localPosition = new Vector3(-10.0f, y, -10.0f);
                // Stores the build index under the UserId; ResetBuild relies on this map to find
                // each user's part again.
                sortWark.Add(wdata.UserId, i);

                GUIListPartsStageFriend listPart = partPanel.GetComponent<GUIListPartsStageFriend>();

                // A part without the component is still placed and recorded in sortWark, but it
                // stays out of listparts, so IconDisplayAtt never touches it.
                if (listPart != null)
                {
                    listPart.friendData = wdata;

                    listparts.Add(listPart);

                    // チュートリアル時はフレンドボタンを押せないように条件追加
                    if (GUIScreenStageCommon.isTutorial == true)
                    {
                        // During the tutorial only the first entry (i == 0) keeps its collider, so
                        // it is the only friend that can be pressed.
                        if (i > 0)
                        {
                            listPart.activeCollider = false;
                        }
                    }
                }

                i++;
                y -= height;
            }

            this.height = bheight;

            listViewRect = boundingRect;
            // minLocate is this list's top offset inside parent2's view. maxLocate adds the
            // content height that overflows the view. When the content is shorter than the view,
            // the check below collapses maxLocate onto minLocate, so there is nothing to scroll.
            minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
            maxLocate = minLocate + bheight - parent2.listViewRect.height;
            if (maxLocate < minLocate)
                maxLocate = minLocate;

            // selectLoc is pulled up to minLocate when it lies above the range or a reset was
            // requested, then pulled down to maxLocate, so it always ends inside [minLocate,
            // maxLocate].
            if (minLocate > selectLoc || initLocation == true)
            {
                selectLoc = minLocate;
                initLocation = false;
            }

            if (maxLocate < selectLoc)
                selectLoc = maxLocate;


            // モンスターアイコンのステータス表示をソートに合わせて表示/非表示を切り替え
            IconDisplayAtt(sortid);
        }
    }

    /// <summary>
    /// ソートに合わせて表示/非表示を切り替え
    /// </summary>
    /// <param name="sort">ソート番号</param>
    public void IconDisplayAtt(int sort)
    {
        // AllBuild has not run yet, so there are no parts to update.
        if (listparts == null)
            return;

        // Each case sets all seven flags, at most one of them true. Sorts 0–2 show level, 4 race,
        // 5 attack, 6 MP, 7 HP, 8 cost and 9 rarity. Sort 3, sort 10 and any other value show
        // none.
        switch (sort)
        {             
            // レベル順
            case 0:
            // レベル順(逆順)
            case 1:                
                foreach (GUIListPartsStageFriend part in listparts)
                {
                    part.lpmonster.showLEVEL = true;
                    part.lpmonster.showHP = false;
                    part.lpmonster.showCOST = false;
                    part.lpmonster.showMP = false;
                    part.lpmonster.showATTACK = false;
                    part.lpmonster.showRACE = false;
                    part.lpmonster.showRARITY = false;
                }
                break;
            // 下限ステータス
            case 2:
                foreach (GUIListPartsStageFriend part in listparts)
                {
                    part.lpmonster.showLEVEL = true;
                    part.lpmonster.showHP = false;
                    part.lpmonster.showCOST = false;
                    part.lpmonster.showMP = false;
                    part.lpmonster.showATTACK = false;
                    part.lpmonster.showRACE = false;
                    part.lpmonster.showRARITY = false;
                }
                break;
            // 最近もらった順
            case 3:
                foreach (GUIListPartsStageFriend part in listparts)
                {
                    part.lpmonster.showLEVEL = false;
                    part.lpmonster.showHP = false;
                    part.lpmonster.showCOST = false;
                    part.lpmonster.showMP = false;
                    part.lpmonster.showATTACK = false;
                    part.lpmonster.showRACE = false;
                    part.lpmonster.showRARITY = false;
                }
                break;
            // 種族ごと
            case 4:                
                foreach (GUIListPartsStageFriend part in listparts)
                {
                    part.lpmonster.showLEVEL = false;
                    part.lpmonster.showHP = false;
                    part.lpmonster.showCOST = false;
                    part.lpmonster.showMP = false;
                    part.lpmonster.showATTACK = false;
                    part.lpmonster.showRACE = true;
                    part.lpmonster.showRARITY = false;
                }
                break;
            // 攻撃力ごと
            case 5:                
                foreach (GUIListPartsStageFriend part in listparts)
                {
                    part.lpmonster.showLEVEL = false;
                    part.lpmonster.showHP = false;
                    part.lpmonster.showCOST = false;
                    part.lpmonster.showMP = false;
                    part.lpmonster.showATTACK = true;
                    part.lpmonster.showRACE = false;
                    part.lpmonster.showRARITY = false;
                }
                break;                
            // MPごと
            case 6:        
                foreach (GUIListPartsStageFriend part in listparts)
                {
                    part.lpmonster.showLEVEL = false;
                    part.lpmonster.showHP = false;
                    part.lpmonster.showCOST = false;
                    part.lpmonster.showMP = true;
                    part.lpmonster.showATTACK = false;
                    part.lpmonster.showRACE = false;
                    part.lpmonster.showRARITY = false;
                }
                break;
            // HPごと
            case 7:
                foreach (GUIListPartsStageFriend part in listparts)
                {
                    part.lpmonster.showLEVEL = false;
                    part.lpmonster.showHP = true;
                    part.lpmonster.showCOST = false;
                    part.lpmonster.showMP = false;
                    part.lpmonster.showATTACK = false;
                    part.lpmonster.showRACE = false;
                    part.lpmonster.showRARITY = false;
                }
                break;
            // コストごと
            case 8:                
                foreach (GUIListPartsStageFriend part in listparts)
                {
                    part.lpmonster.showLEVEL = false;
                    part.lpmonster.showHP = false;
                    part.lpmonster.showCOST = true;
                    part.lpmonster.showMP = false;
                    part.lpmonster.showATTACK = false;
                    part.lpmonster.showRACE = false;
                    part.lpmonster.showRARITY = false;
                }
                break;
            // レアリティごと
            case 9:
                foreach (GUIListPartsStageFriend part in listparts)
                {
                    part.lpmonster.showLEVEL = false;
                    part.lpmonster.showHP = false;
                    part.lpmonster.showCOST = false;
                    part.lpmonster.showMP = false;
                    part.lpmonster.showATTACK = false;
                    part.lpmonster.showRACE = false;
                    part.lpmonster.showRARITY = true;
                }
                break;
            // 属性ごと
            case 10:                
                foreach (GUIListPartsStageFriend part in listparts)
                {
                    part.lpmonster.showLEVEL = false;
                    part.lpmonster.showHP = false;
                    part.lpmonster.showCOST = false;
                    part.lpmonster.showMP = false;
                    part.lpmonster.showATTACK = false;
                    part.lpmonster.showRACE = false;
                    part.lpmonster.showRARITY = false;
                }
                break;
            default:
                foreach (GUIListPartsStageFriend part in listparts)
                {
                    part.lpmonster.showLEVEL = false;
                    part.lpmonster.showHP = false;
                    part.lpmonster.showCOST = false;
                    part.lpmonster.showMP = false;
                    part.lpmonster.showATTACK = false;
                    part.lpmonster.showRACE = false;
                    part.lpmonster.showRARITY = false;
                }
                break;
        }
    }

    /// <summary>
    /// Does the same limit and selectLoc clamp as the end of AllBuild, but takes the content size
    /// from the stored height field rather than a freshly computed one.
    /// </summary>
    private void InitMinMaxLocation()
    {
        Debug.Log("FInitMinMaxLocation");


        listViewRect = boundingRect;
        minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
        maxLocate = minLocate + height - parent2.listViewRect.height ;
        if (maxLocate < minLocate)
            maxLocate = minLocate;

        if (minLocate > selectLoc || initLocation == true)
        {
            selectLoc = minLocate;
            initLocation = false;
        }

        if (maxLocate < selectLoc)
            selectLoc = maxLocate;
    }

    /// <summary>
    /// スクリーン位置からパネルでの差し込み位置を取得
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public int GetInsertLoactionOfScreenPoint(Vector2 pos)
    {

        Camera camera = GUIManager.Instance.camera;
        // The Vector2 becomes a Vector3 with z = 0 before conversion. The result is the pointer's
        // offset from the panel's centre in world units.
        Vector3 v3 = camera.ScreenToWorldPoint(pos) - this.transform.position;

        float height = selectCollider.height;

        float bheight = ((float)partsCount * (selectCollider.height + verticalMargin)) + (verticalBorder * 2);

        // Counts slots from the top of the stack, shifted by half a slot before truncation. With a
        // slot of 110, border 20 and 3 parts (bheight 370), a pointer at the panel centre gives 0
        // + 185 + 55 = 240, and 240 / 110 truncates to 2.
        float y = (-v3.y + (bheight / 2.0f) + ((selectCollider.height + verticalMargin) / 2.0f));

        return (int)(y / (selectCollider.height + verticalMargin));
    }

    public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
    {

        int v = GetInsertLoactionOfScreenPoint(pos);

        // Turns the slot index back into a vertical offset. For index 2 with the numbers above,
        // onHeight = 220 + 20 = 240 and y = 185 - 240 = -55.
        float onHeight = ((selectCollider.height + verticalMargin) * v) + verticalBorder;
        float bheight = ((float)partsCount * (selectCollider.height + verticalMargin)) + (verticalBorder * 2);

        float y = (bheight / 2.0f) - onHeight;

        // The offset is added straight to the world position with no scale applied, and z is
        // pulled 2 units toward the camera side.
        Vector3 pVec = new Vector3(transform.position.x, transform.position.y + y, transform.position.z - 2.0f);

        return pVec;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

}
