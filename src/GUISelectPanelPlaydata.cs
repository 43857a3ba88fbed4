/*
 * Vertical panel that shows one player's profile as exactly two cards, a friend panel and a misc
 * panel, each given the playData of the ProfileData passed to AllBuild. AllBuild rebuilds the
 * parts, stacks them from the top, and sets height, scroll bounds and selectLoc relative to
 * parent2's list rect. The touch handlers ignore input while activeCollider is false. Two point
 * helpers map a screen position to a row index, and a row back to a world position.
 */
using UnityEngine;

public class GUISelectPanelPlaydata : GUISelectPanelParts
{
    public enum eLISTPART
    {
        FRIEND,
        MISC,
        MAX
    };

    Vector2 nowPostion;
    Vector2 beganPostion;

    public bool initLocation { get; set; }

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
        // When the collider is inactive the touch is dropped, so the base handler is not called
        // either.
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

    public void AllBuild(ProfileData pData)
    {
        // ビルドの前準備
        InitBuid();

        // The count is fixed at two whatever the profile contains.
        partsCount = 2;

        if (selectCollider != null)
        {
            BoxCollider collider = null;
            // アイテム情報のサイズ = カードのサイズ + 余白
            float itemSize = 0.0f;
            // 表示範囲
            float bw = 0.0f;
            // アイテム情報を表示する Y 座標
            float itemPositionY = 0.0f;

            // ID
            int count = 0;

            for (int i = 0; i < partsCount; i++)
            {
                // Passing true restores the template's local pose under the panel; the position is
                // then replaced below.
                GameObject card = AddBuidPart(true);
                card.name = count.ToString() + ":" + i.ToString();
                count++;

                GUIListPartsPlaydata script = card.GetComponent<GUIListPartsPlaydata>();
                if (script != null)
                {
                    if (i == 0)
                    {
                        script.SetType(GUIListPartsPlaydata.ePANELTYPE.PANEL_F, GUIListPartsPlaydata.eINFOTYPE.FRIEND);
                    }
                    else if (i == 1)
                    {
                        script.SetType(GUIListPartsPlaydata.ePANELTYPE.PANEL_3, GUIListPartsPlaydata.eINFOTYPE.MISC);
                    }

                    script.playData = pData.playData;

                    // Each card's own BoxCollider height, not the template's, sets the row step,
                    // so bw is recomputed for each card from the current one.
                    collider = script.GetComponent<BoxCollider>();

                    // 情報を登録する
                    itemSize = collider.size.y + verticalMargin;

                    bw = partsCount * itemSize + (verticalBorder * 2.0f);

                    // Only the first card sets the start position. For example, two rows 200 high
                    // with margin 8 and border 32 give bw 480, so the first card is at y 240 - 32
                    // - 104 = 104 and the second at -104.
                    if (i == 0)
                    {
                        itemPositionY = (bw / 2.0f) - verticalBorder - (itemSize / 2.0f);
                    }

                    card.transform.localPosition = new Vector3(0.0f, itemPositionY, 1.0f);

                }

                // The step is applied even for a clone without the script.
                itemPositionY -= itemSize;
            }

            height = bw;

            listViewRect = boundingRect;

            minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
            // minLocate is the list rect's yMin measured from parent2's yMin, plus 40.
            minLocate += 40;
            maxLocate = minLocate + bw - parent2.listViewRect.height;
            // maxLocate is held at or above minLocate, so a list shorter than parent2's view has
            // no scroll travel.
            if (maxLocate < minLocate)
            {
                maxLocate = minLocate;
            }
            // selectLoc goes back to minLocate when it is below the range or when initLocation
            // asks for a reset, which also clears the flag; it is then capped at maxLocate.
            if (minLocate > selectLoc || initLocation)
            {
                selectLoc = minLocate;
                initLocation = false;
            }

            if (maxLocate < selectLoc)
            {
                selectLoc = maxLocate;
            }
        }
    }

    private void InitMinMaxLocation()
    {
        // Same bounds rule as AllBuild, but based on the stored height and without the 40 offset.
        listViewRect = boundingRect;

        minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
        maxLocate = minLocate + height - parent2.listViewRect.height;
        if (maxLocate < minLocate)
        {
            maxLocate = minLocate;
        }
        if (minLocate > selectLoc || initLocation)
        {
            selectLoc = minLocate;
            initLocation = false;
        }

        if (maxLocate < selectLoc)
        {
            selectLoc = maxLocate;
        }
    }

    /// <summary>
    /// 移動位置（列の場所を取得）
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public int GetInsertLoactionOfScreenPoint(Vector2 pos)
    {
        // カメラを取得
        Camera cam = Singleton<GUIManager>.Instance.camera;

        // マウスのカメラの位置を取得
        Vector3 localPos = cam.ScreenToWorldPoint(pos) - transform.position;

        // カードの大きさ
        float cardHeight = selectCollider.height;

        // ビルド全体のサイズを計算
        float borderSize = (partsCount * (selectCollider.height + verticalMargin)) + (verticalBorder * 2.0f);

        // 現在のy座標からデッキの一番上までの距離を取得
        float insertPosY = (-localPos.y) + (borderSize / 2.0f) + ((selectCollider.height + verticalMargin) / 2.0f);

        // 列の計算
        return (int)(insertPosY / (selectCollider.height + verticalMargin));
    }

    /// <summary>
    /// 表示の座標を取得
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
    {
        // 列を取得
        int namuHeigth = GetInsertLoactionOfScreenPoint(pos);

        // ののビルドサイズを取得
        float borderHeight = (selectCollider.height + verticalMargin) * namuHeigth + verticalBorder;

        // Full build size. With 2 parts, a step of 108 and border 32 this is 280. A point at local
        // y 0 maps to row (0 + 140 + 54) / 108 = 1.79, truncated to 1, and row 1 gives an offset
        // of 140 - (108 + 32) = 0, the panel's own y.
        float borderSize = (partsCount * (selectCollider.height + verticalMargin)) + (verticalBorder * 2.0f);

        // ののビルドの初期からのxを取得
        float insertPosY = (borderSize / 2.0f) - borderHeight;

        // local位置に移動
        Vector3 worldPos = new Vector3(transform.position.x,
                                        transform.position.y + insertPosY,
                                        transform.position.z - 2.0f);

        // The point keeps the panel's x and has a z 2 less than the panel's; the offset is added
        // in world space, without the panel's rotation or scale.
        return worldPos;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }


    protected override void Update()
    {
        base.Update();

        // 部品がなくなったらトランスフォームごと消す
        if (partsCount <= 0)
        {
            // With no parts, the whole panel object is deactivated on each Update; AllBuild always
            // sets partsCount to two.
            this.transform.gameObject.SetActive(false);
        }
    }
}
