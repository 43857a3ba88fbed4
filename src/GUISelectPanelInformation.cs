/*
 * Shows a scrolling list of information notices, one row per GUIInfoText, inside a frame whose
 * height follows the visible content. Awake finds the ListPanelFrame child and its border sprite,
 * and loads two DrawClip helpers. AllBuild lays out the rows, computes scroll bounds against
 * parent's view rectangle, records the content height and turns scrolling off when the range is
 * under one unit. Each Update then pins the frame to the top, resizes it and positions the upper
 * and lower clips from lastHeight and the bounds; until AllBuild runs, lastHeight is 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISelectPanelInformation : GUISelectPanelParts
{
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


    private GameObject goListPanelFrame;
    private exSpriteBorder sprbListPanelFrame;

    private GameObject goUPClip;
    private DrawClip csUPClip;

    private GameObject goDWClip;
    private DrawClip csDWClip;

    private float lastHeight = 0f;

    protected override void Awake()
    {
        base.Awake();

        // Only direct children are searched, and if several share the name, the last one found is
        // kept.
        foreach (Transform t in transform)
        {
            if (t.name == "ListPanelFrame")
            {
                goListPanelFrame = t.gameObject;
                if (goListPanelFrame != null)
                {
                    sprbListPanelFrame = goListPanelFrame.GetComponent<exSpriteBorder>();
                }
            }
        }

        // The two clip helpers are separate instances of the same prefab, one for the top edge and
        // one for the bottom edge.
        goUPClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
        csUPClip = goUPClip.GetComponent<DrawClip>();

        goDWClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
        csDWClip = goDWClip.GetComponent<DrawClip>();

    }

    protected override void Update()
    {
        base.Update();
        if (goListPanelFrame != null)
        {
            // The frame top sits at 210 plus GUIMain.VerticalSpaceSize, and both clips are inset
            // 18 units inside the frame.
            float topPos  = 210f + GUIMain.VerticalSpaceSize;
            float offsetY = 18f;
            Util.SetY(goListPanelFrame.transform, topPos);

            // The clips are placed at the first row's z plus 1, so GetOnePart(0) is read on every
            // frame.
            csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, topPos - offsetY, GetOnePart(0).transform.position.z + 1f, 40f);
            
            // h is the content height minus the scroll range. Content of 600 in a 400-unit
            // viewport has a range of 200, so h is 400; content of 300 has a range of 0, so h is
            // 300. The frame therefore fits whichever is smaller.
            float h = lastHeight - (maxLocate - minLocate);

            csDWClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, topPos - h + offsetY, GetOnePart(0).transform.position.z + 1f, 40f);


            if (sprbListPanelFrame != null)
            {
                sprbListPanelFrame.height = h;
            }
        }

    }


    public override void ShowGUI()
    {
        base.ShowGUI();
    }


    public void AllBuild(List<GUIInfoText> csdl)
    {
        InitBuid();

        partsCount = csdl.Count;
        if (selectCollider != null)
        {
            float oneParts = selectCollider.height + verticalMargin;
            float totalHeight = partsCount * oneParts + (verticalBorder * 2);
            float keyPoint = totalHeight / 2.0f - verticalBorder - (oneParts / 2.0f);
            float naviPosX = 0.0f;
            int serialNumber = 0;

            foreach (GUIInfoText notice in csdl)
            {
                GameObject obj = AddBuidPart(false);
                obj.name = serialNumber.ToString();
                obj.transform.localPosition = new Vector3(0, keyPoint, -5f);
              
                // Rows without a GUIListPartsInformation component are still placed and named, but
                // get no notice data.
                GUIListPartsInformation controller = obj.GetComponent<GUIListPartsInformation>();
                if (controller != null)
                {
                    controller.Data = notice;
                    controller.HideStartEfc(true);
                }


                keyPoint -= oneParts;
                serialNumber++;
                
            }
            height = totalHeight;
            // lastHeight keeps the built height for the frame sizing in Update.
            lastHeight = height;
            listViewRect = boundingRect;
            minLocate = listViewRect.yMin - parent.listViewRect.yMin;
            maxLocate = minLocate + totalHeight - parent.listViewRect.height;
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

            // Recomputes the bounds from height right after they were set, so the scroll check
            // below sees the final values.
            InitMinMaxLocation();

            // A range under one unit counts as nothing to scroll, which covers content that fits
            // inside the viewport.
            if (UnityEngine.Mathf.Abs(maxLocate - minLocate) < 1f)
            {
                EnableScroll = false;
            }
            else
            {
                EnableScroll = true;
            }
        }
    }



    private void InitMinMaxLocation()
    {
        listViewRect = boundingRect;

        minLocate = listViewRect.yMin - parent.listViewRect.yMin;
        maxLocate = minLocate + height - parent.listViewRect.height;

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
        // The row index is derived as in the other vertical panels: the centre-relative y is
        // flipped, shifted by half the total height plus half a pitch, and truncated toward zero.
        int key = (int)(value / (selectCollider.height + verticalMargin));

        return key;
    }

    public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
    {
        int key = GetInsertLoactionOfScreenPoint(pos);
        float oneParts = (selectCollider.height + verticalMargin) * key;
        float parts = oneParts + verticalBorder;
        float totalHeight = partsCount * (selectCollider.height + verticalMargin) + (verticalBorder * 2);
        // Key k maps back to a y offset of totalHeight / 2 - (k pitches + border) from the panel
        // centre.
        float value = totalHeight / 2.0f - parts;
        Vector3 position = new Vector3(this.transform.position.x, this.transform.position.y + value, this.transform.position.z - 2.0f);

        return position;
    }
}
