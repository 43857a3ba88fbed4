/*
 * Stacks an already created list of help items vertically under this panel, with each item taking
 * the height of its own collider bounds, and sets scroll limits from the stack height. Items
 * without a collider add no height. Bounds use parent when it exists and parent2 otherwise. If
 * neither exists, the previous minLocate and maxLocate stay in place and selectLoc is clamped
 * against them. Destroying the panel also calls MonsterManager.HideIcon after the base cleanup.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISelectPanelHelp : GUISelectPanelParts
{
    #region PublicPropaty

    private bool b_initLocation = false;

    public bool initLocation
    {
        get { return b_initLocation; }
        set { b_initLocation = value; }
    }



    #endregion

    public void AllBuild(List<GUIHelpBaseListPart> items)
    {
        InitBuid();

        partsCount = items.Count;

        float oneParts = 0.0f;
        foreach (GUIHelpBaseListPart item in items)
        {
            if (item.collider != null)
                oneParts += (item.collider.bounds.size.y + verticalMargin);
        }

        float totalHeight = oneParts + (verticalBorder * 2.0f);
        // Each item is placed by moving the cursor down half its height to its centre, then down
        // the other half plus the gap. With heights 40 and 60, margin 10 and border 5, totalHeight
        // is 130, the cursor starts at 60, and the centres land at 40 and -20.
        float keyPoint = totalHeight / 2.0f - verticalBorder;
        float topicPosX = 12.0f - 4.0f;

        int serialNumber = 0;
        foreach (GUIHelpBaseListPart item in items)
        {
            float oneParts2 = 0.0f;
            if (item.collider != null)
            {
                oneParts2 = item.collider.bounds.size.y / 2.0f;
            }

            keyPoint -= oneParts2;
            // Reparenting puts the item into this panel's local space before its local position is
            // set; its child list parts are shown only after the item is activated.
            item.transform.parent = this.transform;
            item.transform.localPosition = new Vector3(topicPosX, keyPoint, -5f);
            item.gameObject.SetActive(true);
            foreach (GUIListPart gp in item.GetComponentsInChildren<GUIListPart>())
            {
                gp.ShowGUI();
            }
            keyPoint -= oneParts2;
            keyPoint -= verticalMargin;
            serialNumber++;

        }

        height = totalHeight;
        listViewRect = boundingRect;

        if (parent != null){ 
            // Here the minimum comes from the stack's computed bottom edge, -totalHeight / 2,
            // whereas InitMinMaxLocation takes it from boundingRect.
            minLocate = ((-totalHeight) / 2.0f) - parent.listViewRect.yMin;
            maxLocate = minLocate + totalHeight - parent.listViewRect.height;
        }else if (parent2 != null){
            minLocate = ((-totalHeight) / 2.0f) - parent2.listViewRect.yMin;
            maxLocate = minLocate + totalHeight - parent2.listViewRect.height;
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
    }

    private void InitMinMaxLocation()
    {

        listViewRect = boundingRect;

        if (parent != null) {
            minLocate = listViewRect.yMin - parent.listViewRect.yMin;
            maxLocate = minLocate + height - parent.listViewRect.height;
        }else if (parent2 != null){
            minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
            maxLocate = minLocate + height - parent2.listViewRect.height;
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
    }
    /// <summary>
    /// The base cleanup runs first, then the monster icon is hidden.
    /// </summary>
    private void OnDestroy()
    {
        base.OnDestroy();
        MonsterManager.HideIcon();
    }
}
