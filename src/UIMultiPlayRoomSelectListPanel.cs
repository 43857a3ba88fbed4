/*
 * Lays out room entries as a vertical scroll list and turns screen points into insert positions in
 * it. AllBuild clears the old parts and creates one part per room, each spaced by the collider
 * height plus verticalMargin and centred on the panel. It then sets the scroll range from
 * minLocate to maxLocate against parent2's view. The insert-position methods use the same spacing,
 * so their results line up with the parts.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIMultiPlayRoomSelectListPanel : GUISelectPanelParts
{

    // 一番上まで持って来るかのフラグ
    public bool initLocation { get; set; }

    /// <summary>
    /// 全システムの構築
    /// </summary>
    public void AllBuild(List<APISocketMatchingCommonRoom> roomList)
    {
        // パーツの位置他をすべて初期化する
        InitBuid();
        // ここでも初期化フラグを立てる
        initLocation = true;
        // エラー処理
        if (roomList == null)
        {
            // A null list leaves the panel cleared with initLocation still set, so the next limit
            // calculation snaps to the top.
            return;
        }

        if (selectCollider != null)
        {
            partsCount = roomList.Count;
            // 項目１つ当たりの高さ
            float heightOffset = selectCollider.height + verticalMargin;
            // パーツ全体の高さ
            float viewHeight = partsCount * heightOffset + verticalBorder * 2;
            // パーツ生成初期の高さ座標(中央より少し上に生成して位置を調整する 最初の位置と同じ) 
            // 最終的な項目１つの高さ分の差分をとるため差分ぶんを入れている
            float posY = viewHeight / 2 - verticalBorder - heightOffset / 2;
            // Example: collider height 100, verticalMargin 10, verticalBorder 20 and three rooms
            // give heightOffset 110, viewHeight 370 and a first posY of 110, so the parts sit at
            // 110, 0 and -110.
            int i = 0;
            foreach (var room in roomList)
            {

                // パーツの生成
                GameObject addobj = AddBuidPart(true);

                addobj.SetActive(true);

                // オブジェクトネームを分かりやすいように変更
                addobj.name = "quest_" + i.ToString();
                addobj.transform.localPosition = new Vector3(0f , posY, -60f);

                // ##### Dataもくっつける
                UIMultiPlayRoomSelectParts parts = addobj.GetComponent<UIMultiPlayRoomSelectParts>();
                if ( parts != null )
                {
                   parts.SetQuestData(i, room);
                }


                i++;
                // 次位置を何ピクセル下にずらすか
                posY -= heightOffset;
            }

            // 表示可能な矩形の大きさを指定する
            height = viewHeight;

            // #### 可動範囲等の初期化
            listViewRect = boundingRect;
            minLocate = listViewRect.yMin - (parent2).listViewRect.yMin;
            // When the list is shorter than parent2's view, maxLocate falls below minLocate and is
            // raised to it, which leaves no scroll range.
            maxLocate = minLocate + viewHeight - parent2.listViewRect.height;
            if (maxLocate < minLocate)
            {
                maxLocate = minLocate;
            }

            // initLocation was set just above, so AllBuild always moves selectLoc to the top and
            // clears the flag.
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



    void InitMinMaxLocation()
    {
        Debug.Log("FInitMinMaxLocation");
        listViewRect = boundingRect;
        minLocate = listViewRect.yMin - (parent2).listViewRect.yMin;
        maxLocate = minLocate + height - parent2.listViewRect.height;
        if (maxLocate < minLocate)
        {
            maxLocate = minLocate;
        }
        // Unlike AllBuild, this keeps the current selectLoc unless a reset to the top is still
        // pending, and otherwise only clamps it into the recalculated range.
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
    /// 指定座標の差し込み位置を返す
    /// </summary>
    /// <param name="pos">Position.</param>
    public int GetInsertLoactionOfScreenPoint(Vector2 pos)
    {
        // #### 項目挿入位置を求める
        Camera unityCamera = GUIManager.Instance.camera;
        // Using the example spacing (step 110, viewHeight 370), a point at local y 110, the centre
        // of the first part, gives nY 130 and n 1. The cast truncates, and the result is not
        // clamped to partsCount.
        Vector3 local = unityCamera.ScreenToWorldPoint(pos) - gameObject.transform.position;

        // パーツ全体の高さ
        float viewHeight = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2;

        // パーツ上端からの座標に変換して、
        float nY = -local.y + viewHeight / 2 + (selectCollider.height + verticalMargin) / 2;
        // 除算で整数化し、
        int n = (int)(nY / (selectCollider.height + verticalMargin));
        return n;
    }

    /// <summary>
    /// 差し込み位置のPanelでの座標を指定する
    /// ドラッグ中のSelectListのセンタリング処理に利用
    /// </summary>
    /// <returns>The insert loaction of panel point.</returns>
    /// <param name="pos">Position.</param>
    public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
    {
        int n = GetInsertLoactionOfScreenPoint(pos);

        // #### Listの移動制御計算
        float heightOffset = selectCollider.height;

        // 項目 n 個分の高さを求める
        float offset = (heightOffset + verticalMargin) * n + verticalBorder;

        // パーツ全体の高さ
        float viewHeight = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2;
        // 上端としての高さを求める
        float py = viewHeight / 2 - offset;

        // Panelの座標系でXY位置を返す
        Vector3 ret = new Vector3(transform.position.x, transform.position.y + py, transform.position.z - 2f);

        // For n 1 in the same example, offset is 130 and py is 55, the boundary between the first
        // and second parts. The point is built from the panel's world position and sits 2 lower in
        // z.
        return ret;
    }


    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

}
