/*
 * Builds a horizontal row of party pages from a list of MonsterParty and tracks which page the row
 * is currently scrolled to. AllBuild places the parties right to left in reverse index order, so
 * party 0 ends up leftmost. It then sets the scroll limits, with or without a parent view, and
 * starts selectLoc at GetLocationByIdxRev(0). Every Update after the base scroll update turns the
 * row's local x position into selectedIndex. The screen-point helpers convert a pointer position
 * into a slot index and a world position.
 */
using System.Collections.Generic;
using UnityEngine;

/****************
 ステージ選択パーティ切り替え機能
 ****************/

/// <summary>
/// ステージ選択パーティ切り替え
/// </summary>
public class GUISelectPanelStageParty : GUISelectPanelPartsLR
{
    /// <summary>
    /// Page pitch: collider width plus horizontal margin, set by AllBuild.
    /// </summary>
    public float partW = 1.0f;
    /// <summary>
    /// Recomputed every frame from the row's x position; it is 0 when the row has at most one page.
    /// </summary>
    public int selectedIndex;
    private float lastWidth = 0.0f;//wパーツ再生成必要可否用

    public bool initLocation { get; set; }

    protected override void Awake()
    {
        base.Awake();

        FreeScrollMode = false;//!フリースクロートは自立運動!!(変更すると壊れます＾o＾)
    }

    void UpdateParts()
    {
    }

    protected override void Update()
    {
        UpdateParts();

        base.Update();

        // pspan is the distance between neighbouring pages within the scroll range.
        float span = maxLocate - minLocate; //WIDTH スケール値 
        int listcnt = partObjs.Count;
        // This also keeps the division below away from listcnt - 1 = 0.
        if (listcnt <= 1)
        {
            selectedIndex = 0;
            return;
        }
        float pspan = span / (listcnt - 1); //WIDTH1周サイズ
        float evalPermit = pspan * 0.3f; //計測マージン
        // The index changes only after 70% of a page has been scrolled. With minLocate 0,
        // maxLocate 400 and 3 pages, pspan = 200 and evalPermit = 60. At x = -130 this gives
        // -(int)(-0.95) = 0, and at x = -150 it gives -(int)(-1.05) = 1.
        selectedIndex = - (int)((transform.localPosition.x - evalPermit + minLocate) / pspan);
    }

    public void AllBuild(List<MonsterParty> wdatas)
    {
        InitBuid();
        partsCount = wdatas.Count;

        // コライダーチェック
        if (selectCollider != null)
        {
            partW = selectCollider.width + horizontalMargin;
            float bwidth = ((float)partsCount * partW) + (horizontalBorder * 2);

            // Starts from the rightmost slot. With width 200, no margin or border and 3 parties,
            // bwidth is 600 and the slots are 200, 0 and -200.
            float x = (bwidth / 2.0f) - horizontalBorder - (partW / 2.0f);


            int i = 0;
            // Walks backwards, so the last party takes the rightmost slot and party 0 the
            // leftmost. partyIndex keeps the real list index.
            for (int index = wdatas.Count - 1; index >= 0; index--)
            {
                GameObject partPanel = AddBuidPart();
                partPanel.name = " (" + i.ToString() + ")" + wdatas[index].monsterData.Count;
                partPanel.transform.localPosition = new Vector3(x,0.0f, -5.0f);
                GUIListPartsStageParty partsParty = partPanel.GetComponent<GUIListPartsStageParty>();
                if (partsParty != null)
                {
                    partsParty.partyIndex = index;
                    partsParty.monsterParty = wdatas[index];
                }
                x -= partW;
                i++;
            }
            width = bwidth;

            lastWidth = width;


            listViewRect = boundingRect;
            if (parent != null)
            {
                minLocate = listViewRect.xMin - parent.listViewRect.xMin;
                maxLocate = minLocate + bwidth - parent.listViewRect.width;
            }
            else
            {
                minLocate = listViewRect.xMin;
                maxLocate = minLocate + bwidth;
            }
            if (maxLocate < minLocate)
                maxLocate = minLocate;

            if (minLocate > selectLoc || initLocation == true)
            {
                selectLoc = minLocate;
                initLocation = false;
            }

            if (maxLocate < selectLoc)
                selectLoc = maxLocate;

            // The clamped value above is replaced by the location of index 0. InitMinMaxLocation
            // then reclamps it with limits computed from the width just stored.
            selectLoc = GetLocationByIdxRev(0);

            InitMinMaxLocation();
        }
    }

    private void InitMinMaxLocation() 
    {
        listViewRect = boundingRect;
        if (parent != null)
        {
            minLocate = listViewRect.xMin - parent.listViewRect.xMin;
            maxLocate = minLocate + width - parent.listViewRect.width;
        }
        else
        {
            minLocate = listViewRect.xMin;
            maxLocate = minLocate + width;
        }
        if (maxLocate < minLocate)
            maxLocate = minLocate;

        if (minLocate > selectLoc || initLocation == true)
        {
            selectLoc = minLocate;
            initLocation = false;
        }

        if (maxLocate < selectLoc)
            selectLoc = maxLocate;
        Debug.Log(("############_MIN_LOCATE = " + minLocate).ToString()) ;
        Debug.Log(("############_MAX_LOCATE = " + maxLocate).ToString()) ;
    }

    /// <summary>
    /// スクリーン位置からパネルでの差し込み位置を取得
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public int GetInsertLoactionOfScreenPoint(Vector2 pos)
    {

        Camera camera = GUIManager.Instance.camera;
        Vector3 v3 = camera.ScreenToWorldPoint(pos) - this.transform.position;

        float width = selectCollider.width;

        float bwidth = ((float)partsCount * (selectCollider.width + horizontalMargin)) + (horizontalBorder * 2);

        // Same slot maths as the friend list, on the x axis. With a pitch of 200, no border and 3
        // parts, a pointer at the panel centre gives (0 + 300 + 100) / 200 = 2.
        float x = (-v3.x + (bwidth / 2.0f) + ((selectCollider.width + horizontalMargin) / 2.0f));

        return (int)(x / (selectCollider.width + horizontalMargin));
    }

    public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
    {

        int v = GetInsertLoactionOfScreenPoint(pos);

        float onWidth = ((selectCollider.width + horizontalMargin) * v) + horizontalBorder;
        float bwidth = ((float)partsCount * (selectCollider.width + horizontalMargin)) + (horizontalBorder * 2);

        float x = (bwidth / 2.0f) - onWidth;

        // The offset is added to the world x with no scale applied, and z is moved 2 units
        // forward.
        Vector3 pVec = new Vector3(transform.position.x + x, transform.position.y, transform.position.z - 2.0f);

        return pVec;
    }
}
