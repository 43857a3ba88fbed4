/*
 * Builds and scrolls a vertical list of gate reward rows, one row per DummyGateRewardData, on top
 * of the GUISelectPanelParts list base. AllBuild lays out the rows from the top, centred on the
 * panel. It then sets the scroll bounds minLocate and maxLocate from the panel's bounding
 * rectangle measured against parent2's view rectangle, and clamps selectLoc into them. The touch
 * overrides record the latest touch position and pass the event to the base only while
 * activeCollider is set. The two GetInsertLoaction methods map a screen point to a row index, and
 * a row index back to a world position, on the same row grid.
 */
using UnityEngine;

public class GUISelectPanelGateReward : GUISelectPanelParts
{
    /// <summary>
    /// When set, the next bounds calculation moves selectLoc to minLocate and clears the flag, so
    /// the list opens at its start once.
    /// </summary>
    private bool b_initLocation = false;
    public bool initLocation
    {
        get
        {
            return b_initLocation;
        }
        set
        {
            b_initLocation = value;
        }
    }

    private Vector2 nowPostion;
    private Vector2 beganPostion;
    #region StartEnd

    protected override void InitChild(Transform tran)
    {
        base.InitChild(tran);
    }

    #endregion	StartEnd


    public override void ShowGUI()
    {
        base.ShowGUI();
    }

    public override void OnTouchBegan(Touch touch, Vector2 pos)
    {
        if (activeCollider == false)
            return;

        // beganPostion keeps the touch start point, while nowPostion follows every later move and
        // end event.
        nowPostion = pos;
        beganPostion = pos;

        base.OnTouchBegan(touch, pos);

    }

    public override void OnTouchMoved(Touch touch, Vector2 pos)
    {
        if (activeCollider == false)
            return;

        nowPostion = pos;

        base.OnTouchMoved(touch, pos);
    }

    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        if (activeCollider == false)
            return;

        nowPostion = pos;

        base.OnTouchEnded(touch, pos, flag);
    }

    public void AllBuild(DummyGateRewardData[] rewardList)
    {
        InitBuid();

        partsCount = rewardList.Length;

        if (selectCollider != null)
        {
            BoxCollider collider = selectCollider.gameObject.GetComponent<BoxCollider>();
            // The row pitch is the template collider's height plus the gap. With height 100,
            // verticalMargin 10, verticalBorder 20 and three rewards, oneParts is 110, totalHeight
            // is 370 and the first centre is 185 - 20 - 55 = 110, so the rows sit at 110, 0 and
            // -110.
            float oneParts = collider.size.y + verticalMargin;
            float totalHeight = partsCount * oneParts + (verticalBorder * 2);
            float keyPoint = totalHeight / 2.0f - verticalBorder - (oneParts / 2.0f);


            int serialNumber = 0;

            foreach (DummyGateRewardData rewardData in rewardList)
            {

                GameObject obj = AddBuidPart(true);
                // The name is the zero-based index plus ":reward", so names are unique and follow
                // build order.
                obj.name = serialNumber.ToString() + ":reward";
                serialNumber++;
                obj.transform.localPosition = new Vector3(0, keyPoint, -20f);

                GUIListPartsGateReward part = obj.GetComponent<GUIListPartsGateReward>();
                if (part != null)
                {
                    part.rewardData = rewardData;
                }


                keyPoint -= oneParts;

            }

            height = totalHeight;
            listViewRect = boundingRect;

            minLocate = (listViewRect.yMin - parent2.listViewRect.yMin);
            maxLocate = minLocate + totalHeight - parent2.listViewRect.height;
            // When the rows are shorter than the view, maxLocate falls below minLocate and is
            // raised to it, which leaves no scroll range.
            if (maxLocate < minLocate)
                maxLocate = minLocate;

            // initLocation forces the reset to the minimum even when selectLoc already lies inside
            // the range.
            if (minLocate > selectLoc || this.initLocation)
            {
                selectLoc = minLocate;
                this.initLocation = false;
            }
            if (maxLocate < selectLoc)
            {
                selectLoc = maxLocate;
            }
        }

    }


    /// <summary>
    /// Recomputes the same bounds as the end of AllBuild, but from the stored height rather than a
    /// fresh total.
    /// </summary>
    private void InitMinMaxLocation()
    {
        listViewRect = boundingRect;

        minLocate = (listViewRect.yMin - parent2.listViewRect.yMin);
        maxLocate = minLocate + height - parent2.listViewRect.height;

        if (maxLocate < minLocate)
            maxLocate = minLocate;

        if (minLocate > selectLoc || this.initLocation)
        {
            selectLoc = minLocate;
            this.initLocation = false;
        }
        if (maxLocate < selectLoc)
        {
            selectLoc = maxLocate;
        }
    }

    public int GetInsertLoactionOfScreenPoint(Vector2 pos)
    {
        Camera camera = GUIManager.Instance.camera;

        // This is the world offset of the point from the panel centre; y is negated because row
        // indexes grow downward. For example, pitch 110, three rows and border 20 give totalHeight
        // 370, so a point at the panel centre yields 0 + 185 + 55 = 240 and key 2, because the int
        // cast truncates toward zero.
        Vector3 objPos = camera.ScreenToWorldPoint(pos) - this.transform.position;
        float oneParts = selectCollider.height;
        float totalHeight = partsCount * (selectCollider.height + verticalMargin) + (verticalBorder * 2);
        float value = -objPos.y + totalHeight / 2.0f + (selectCollider.height + verticalMargin) / 2.0f;
        int key = (int)(value / (selectCollider.height + verticalMargin));

        return key;
    }

    public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
    {
        int key = GetInsertLoactionOfScreenPoint(pos);
        float oneParts = (selectCollider.height + verticalMargin) * key;
        float parts = oneParts + verticalBorder;
        float totalHeight = partsCount * (selectCollider.height + verticalMargin) + (verticalBorder * 2);
        // Turns the index back into a y offset from the panel centre: key 2 on the grid above
        // gives 185 - (220 + 20) = -55, and z is moved 2 units lower.
        float value = totalHeight / 2.0f - parts;
        Vector3 position = new Vector3(this.transform.position.x, this.transform.position.y + value, this.transform.position.z - 2.0f);

        return position;
    }




    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
