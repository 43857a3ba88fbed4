/*
 * Builds a horizontal pager of help topics from a dictionary in which helpData["title"] is a
 * string and helpData["topic"] is a list of dictionaries, each with string "title" and "text"
 * entries. AllBuild creates one fixed-width page per topic, lays the pages out from right to left,
 * fills each page's texts and hooks its exit button to close the multi-screen view. It then sets
 * horizontal scroll bounds from the bounding rectangle, measured against parent when one is
 * present, and clamps selectLoc into them. The GetInsertLoaction methods map a screen point to a
 * page index, and a page index back to a world position, on that grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUISelectPanelHelpTopic : GUISelectPanelPartsLR
{
    #region PublicPropaty

    public float partW = 1f;
    private bool b_initLocation = false;

    public bool initLocation
    {
        get { return b_initLocation; }
        set { b_initLocation = value; }
    }

    #endregion
    #region StartEnd
    /// <summary>
    /// Free scrolling is turned off and the arrow offset is fixed at 360 - 72 = 288 before any
    /// build.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        FreeScrollMode = false;
        arrowOffestX = 360f - 72f;
    }

    #endregion	StartEnd

    public override void ShowGUI()
    {
        base.ShowGUI();
    }

    public void AllBuild(IDictionary helpData)
    {
        InitBuid();

        partsCount = ((ICollection)((IList)helpData["topic"])).Count;

        if (selectCollider != null)
        {
            // partW is kept in a field so the page pitch stays available after the build. For
            // example, width 300, margin 0, border 0 and three topics give totalWidth 900 and a
            // first centre of 450 - 0 - 150 = 300, so the pages sit at 300, 0 and -300.
            partW = selectCollider.width + horizontalMargin;
            float totalWidth = partsCount * partW + (horizontalBorder * 2);
            float keyPoint = totalWidth / 2.0f - horizontalBorder - (partW / 2.0f);
            float topicPosY = 0.0f;

            int serialNumber = 0;
            for (int i = 0; i < partsCount; i++)
            {
                GameObject obj = AddBuidPart();
                obj.name = serialNumber.ToString();
                obj.transform.localPosition = new Vector3(keyPoint, topicPosY, -10f);


                GUIListPartsHelpTopic controller = obj.GetComponent<GUIListPartsHelpTopic>();
                if (controller != null)
                {
                    // Topic numbers run against the placement order: in the example, x = 300 shows
                    // topic 2 and x = -300 shows topic 0, so topic 0 is the leftmost page.
                    controller.topicNum = (partsCount - (i + 1));

                    var exitButton = controller.ExitButton.GetComponent<GUICollider>();
                    if (exitButton != null)
                    {
                        // The handler ends the multi-screen view only when the touch ends with
                        // flag true; each built page adds its own handler.
                        exitButton.onTouchEnded += (tag, pos, flag) =>
                        {
                            if (flag)
                            {
                                GUIMain.DeleteMultiScreen(false);
                            }
                        };
                    }

                    controller.HELPTITLE_TEXT.text = (string)helpData["title"];
                    controller.HELPTOPIC_TEXT.text = (string)((IDictionary)((IList)helpData["topic"])[controller.topicNum])["title"];
                    controller.HELPTEXT_TEXT.text = (string)((IDictionary)((IList)helpData["topic"])[controller.topicNum])["text"];
                    controller.ShowGUI();
                }

                keyPoint -= partW;
                serialNumber++;
            }

            width = totalWidth;
            listViewRect = boundingRect;

            if (parent != null)
            {
                minLocate = listViewRect.xMin - parent.listViewRect.xMin;
                maxLocate = minLocate + totalWidth - parent.listViewRect.width;
            }
            else
            {
                // Without a parent, the range starts at the panel's own left edge and spans the
                // full content width, with no viewport width subtracted.
                minLocate = listViewRect.xMin;
                maxLocate = minLocate + totalWidth;
            }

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

            // Recomputes the same bounds from the stored width and logs both limits.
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
        if (minLocate > selectLoc || this.initLocation)
        {
            selectLoc = minLocate;
            this.initLocation = false;
        }
        if (maxLocate < selectLoc)
        {
            selectLoc = maxLocate;
        }
        Debug.Log("############_MIN_LOCATE = " + minLocate.ToString());
        Debug.Log("############_MAX_LOCATE = " + maxLocate.ToString());
    }

    public int GetInsertLoactionOfScreenPoint(Vector2 pos)
    {
        Camera camera = GUIManager.Instance.camera;

        // Uses the same mapping as the vertical panels but on x. With pitch 300, three pages and
        // no border, a point at the panel centre gives 0 + 450 + 150 = 600, which is key 2.
        Vector3 objPos = camera.ScreenToWorldPoint(pos) - this.transform.position;
        float oneParts = selectCollider.width;
        float totalWidth = partsCount * (selectCollider.width + horizontalMargin) + (horizontalBorder * 2);
        float value = -objPos.x + totalWidth / 2.0f + (selectCollider.width + horizontalMargin) / 2.0f;
        int key = (int)(value / (selectCollider.width + horizontalMargin));

        return key;
    }

    public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
    {
        int key = GetInsertLoactionOfScreenPoint(pos);
        float oneParts = (selectCollider.width + horizontalMargin) * key;
        float parts = oneParts + horizontalBorder;
        float totalWidth = partsCount * (selectCollider.width + horizontalMargin) + (horizontalBorder * 2);
        // In that example, key 2 maps back to 450 - 600 = -150 on x.
        float value = totalWidth / 2.0f - parts;
        Vector3 position = new Vector3(this.transform.position.x + value, this.transform.position.y, this.transform.position.z - 2.0f);

        return position;
    }
}
