/*
 * Builds a vertical high score list from a parts prefab loaded in Awake, and scrolls it between
 * bounds taken from parent2's view rectangle. AllBuild does not set partsCount; the total height
 * and scroll range use whatever partsCount already holds, while a fixed 20 rows are created. The
 * touch overrides track the current and starting touch positions and forward events only while
 * activeCollider is set. The GetInsertLoaction methods convert between a screen point and a row
 * index or world position using the same row pitch.
 */
using UnityEngine;
using System.Diagnostics;

public class GUISelectPanelHighScore : GUISelectPanelParts
{
    public int contentType = 0;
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

    protected override void Awake()
    {
        base.Awake();
        // The loaded prefab is stored in selectParts under this panel's game object.
        selectParts = GUIManager.LoadCommonGUI("Stage/HighScore/Parts", this.gameObject);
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
        // While activeCollider is false, the touch is dropped: neither stored position changes and
        // the base handler is not called.
        if (activeCollider == false)
            return;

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

    public void AllBuild()
    {
        InitBuid();

        if (selectCollider != null)
        {
            float oneParts = selectCollider.height + verticalMargin;
            float totalHeight = partsCount * oneParts + (verticalBorder * 2);
            // With row height 80, margin 0, border 10 and partsCount 20, oneParts is 80,
            // totalHeight is 1620 and the first centre is 810 - 10 - 40 = 760.
            float keyPoint = totalHeight / 2.0f - verticalBorder - (oneParts / 2.0f);
            int serialNumber = 0;


            // Whenever selectCollider is set, twenty rows are created regardless of partsCount;
            // partsCount only sets the spacing totals.
            for (int i = 0; i < 20; i++)
            {
                GameObject obj = AddBuidPart(false);
                obj.name = "part:" + i;
                serialNumber++;
                obj.transform.localPosition = new Vector3(0, keyPoint, -10f);
                keyPoint -= oneParts;
            }

            height = totalHeight;
            listViewRect = boundingRect;
            minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
            maxLocate = minLocate + totalHeight - parent2.listViewRect.height;

            // maxLocate is raised to minLocate when the content is shorter than the viewport,
            // which gives a zero scroll range.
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
    }

    private void InitMinMaxLocation()
    {
        // The full name is needed because System.Diagnostics, imported above, also declares a
        // Debug class.
        UnityEngine.Debug.Log("FInitMinMaxLocation");

        listViewRect = boundingRect;

        minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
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

        Vector3 objPos = camera.ScreenToWorldPoint(pos) - this.transform.position;
        float oneParts = selectCollider.height;
        float totalHeight = partsCount * (selectCollider.height + verticalMargin) + (verticalBorder * 2);
        float value = -objPos.y + totalHeight / 2.0f + (selectCollider.height + verticalMargin) / 2.0f;
        // The int cast truncates toward zero, so any value above minus one pitch and below one
        // pitch gives key 0.
        int key = (int)(value / (selectCollider.height + verticalMargin));

        return key;
    }

    public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
    {
        int key = GetInsertLoactionOfScreenPoint(pos);
        float oneParts = (selectCollider.height + verticalMargin) * key;
        float parts = oneParts + verticalBorder;
        float totalHeight = partsCount * (selectCollider.height + verticalMargin) + (verticalBorder * 2);
        // Key k maps to a y offset of totalHeight / 2 - (k pitches + border) from the panel
        // centre, with z moved 2 units lower.
        float value = totalHeight / 2.0f - parts;
        Vector3 position = new Vector3(this.transform.position.x, this.transform.position.y + value, this.transform.position.z - 2.0f);

        return position;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

}
