/*
 * Vertical panel listing present items, one card per PresentListItem, each given its item through
 * GUIListPartsPresentBase. AllBuild clears the old cards and stacks new ones from the top, at a
 * uniform step taken from the template's collider. It then sets height and the scroll range
 * relative to parent's list rect and starts the view at minLocate. The two point helpers convert a
 * screen position to a row index, and a row back to a world position.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISelectPanelPresentBox : GUISelectPanelParts
{
    public bool initLocation { get; set; }

    protected override void Awake()
    {
        base.Awake();
    }

    public void AllBuild(List<PresentListItem> datas)
    {
        // ビルドの前準備
        InitBuid();

        // An empty list still builds a panel two borders high with no cards.
        partsCount = datas.Count;

        if (selectCollider != null)
        {
            // カードのサイズ
            float selectHeight = selectCollider.height + verticalMargin;
            // 表示範囲
            float bw = partsCount * selectHeight + (verticalBorder * 2.0f);
            // 位置調整
            float itemPositionY = (bw / 2.0f) - verticalBorder - (selectHeight / 2.0f);

			// Every card sits at x = horizontalBorder and z = -5.
			float itemPositionX = horizontalBorder;

            int idx = 0;
            foreach (PresentListItem item in datas)
            {
                // AddBuidPart is called without restoring the local pose; localPosition is set
                // below, while rotation and scale stay as they were after reparenting.
                GameObject card = AddBuidPart();
                card.name = " (" + idx.ToString() + ")";
                idx++;

                card.transform.localPosition = new Vector3(itemPositionX, itemPositionY, -5.0f);

                GUIListPartsPresentBase script = card.GetComponent<GUIListPartsPresentBase>();
                if (script != null)
                {
                    script.item = item;
                }

                itemPositionY -= selectHeight;
            }
            

            height = bw;
            listViewRect = boundingRect;

            // The range is measured against parent rather than parent2, and maxLocate is held at
            // or above minLocate.
            minLocate = listViewRect.yMin - parent.listViewRect.yMin;
            maxLocate = minLocate + bw - parent.listViewRect.height;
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

            // selectLoc is set to minLocate after the clamping, so every build starts at
            // minLocate.
            selectLoc = minLocate;
        }
    }


    private void InitMinMaxLocation()
    {
        listViewRect = boundingRect;

        // Bounds from the stored height, using the same rule as AllBuild.
        minLocate = listViewRect.yMin - parent.listViewRect.yMin;
        maxLocate = minLocate + height - parent.listViewRect.height;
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

        // Example for the row helpers: with 5 parts, a step of 108 and border 32, the build is 604
        // high. A point at local y 0 maps to (302 + 54) / 108 = 3.3, which is row 3, and row 3 is
        // placed at 302 - (324 + 32) = -54 from the panel's y.
        float borderSize = (partsCount * (selectCollider.height + verticalMargin)) + (verticalBorder * 2.0f);

        // ののビルドの初期からのxを取得
        float insertPosY = (borderSize / 2.0f) - borderHeight;

        // local位置に移動
        Vector3 worldPos = new Vector3(transform.position.x,
                                        transform.position.y + insertPosY,
                                        transform.position.z - 2.0f);

        // x matches the panel, and z is 2 less than the panel's.
        return worldPos;
    }
}
