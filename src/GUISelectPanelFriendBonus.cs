/*
 * Builds the friend-bonus history list, with one row per history entry stacked top-down, each
 * handed its entry through GUIListPartsFriendBonus. AllBuild sets the scroll range against
 * parent2's view, while InitMinMaxLocation recomputes it against parent's view from the stored
 * height. Touch events are ignored while activeCollider is off; otherwise the position is recorded
 * and the event is passed to the base class. The insert-location pair converts between screen
 * points and row boundaries.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISelectPanelFriendBonus : GUISelectPanelParts
{
    /// <summary>
    /// When set, the next range calculation resets selectLoc to minLocate and clears this flag.
    /// </summary>
    public bool initLocation { get; set; }
    private Vector2 nowPostion = Vector2.zero;
    private Vector2 beganPostion = Vector2.zero;
    
    
    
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
        if (!this.activeCollider)
            return;

        nowPostion = pos;
        beganPostion = pos;
        base.OnTouchBegan(touch, pos);
    }

    public override void OnTouchMoved(Touch touch, Vector2 pos)
    {
        // Returning here keeps the base class from tracking a drag on an inactive panel.
        if (!this.activeCollider)
            return;

        nowPostion = pos;
        base.OnTouchMoved(touch, pos);
    }

    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        if (!this.activeCollider)
            return;

        nowPostion = pos;
        base.OnTouchEnded(touch, pos,flag);
    }
    

    public void AllBuild(List<WorldFellowHistoryListItem> datas)
    {
        InitBuid();
        
        partsCount = datas.Count;
        
        if (selectCollider != null)
        {
            float partH = selectCollider.height + verticalMargin; //1部品の高さ
            // The total adds verticalBorder plus GUIMain.VerticalSpaceSize rather than two
            // borders, while startPosY still steps in by verticalBorder from the top. Example:
            // partH 110, 2 rows, border 20 and space size 40 give listAllH 280, and the first row
            // sits at 140 - 20 - 55 = 65.
            float listAllH = (partsCount * partH) + (verticalBorder + GUIMain.VerticalSpaceSize); //リスト全体の高さ
            float startPosY = (listAllH / 2) - verticalBorder - (partH / 2);
            // Every row is shifted horizontally by horizontalBorder.
            float horzPos = horizontalBorder;
            int i = 0;
            foreach( WorldFellowHistoryListItem data in datas)
            {
                GameObject partsObj = AddBuidPart(true);
                partsObj.SetActive(true);
                
                // The name uses the index before it is incremented, so the first row is named 0:
                // followed by the entry's Name.
                partsObj.name = i.ToString() + ":" + data.Name;
                
                i++;
                partsObj.transform.localPosition = new Vector3(horzPos, startPosY, - 10);
                
                GUIListPartsFriendBonus modelData = partsObj.GetComponent<GUIListPartsFriendBonus>();
                if (modelData != null)
                {
                    modelData.friendData = data;
                }

                startPosY -= partH;
            }

            height = listAllH;
            listViewRect = boundingRect;
            
            // Measured against parent2 here, but against parent in InitMinMaxLocation, so the two
            // give the same range only when those views match.
            minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
            maxLocate = minLocate + listAllH - parent2.listViewRect.height;
        
            if (maxLocate < minLocate)
                maxLocate = minLocate;
       
            if (minLocate > this.selectLoc || this.initLocation)
            {
                this.selectLoc = minLocate;
                this.initLocation = false;
            }
                       
            if (maxLocate < this.selectLoc)
            {
                this.selectLoc = maxLocate;
            }
        }
    }   
    
    void InitMinMaxLocation()
    {
        Debug.Log("FInitMinMaxLocation");
        
        listViewRect = boundingRect;
        
        minLocate = listViewRect.yMin - parent.listViewRect.yMin;
        maxLocate = minLocate + height - parent.listViewRect.height;

        if (maxLocate < minLocate)
            maxLocate = minLocate;

        if (minLocate > this.selectLoc || this.initLocation)
        {
            this.selectLoc = minLocate;
            this.initLocation = false;
        }

        if (maxLocate < this.selectLoc)
        {
            this.selectLoc = maxLocate;
        }
    }
 
    /// <summary>
    /// Maps a screen point to a row index by truncating, relative to the panel's world position;
    /// listW here counts two borders.
    /// </summary>
    public int GetInsertLoactionOfScreenPoint(Vector2 pos)
    {
        Camera cam = GUIManager.Instance.camera;
        Vector3 localPos = cam.ScreenToWorldPoint(pos) - this.transform.position;
        
        float listW = (partsCount * (selectCollider.height + verticalMargin)) + (verticalBorder * 2);

        float locationY = ((-localPos.y) + (listW/2) + ((selectCollider.height + verticalMargin) / 2)) ;
        
        return (int)(locationY  / (selectCollider.height + verticalMargin));
    }
    
    /// <summary>
    /// Returns the world point on the boundary above the row at that index, 2 units lower in z.
    /// </summary>
    public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
    {
        int index = this.GetInsertLoactionOfScreenPoint(pos);
        
        float posY = (selectCollider.height + verticalMargin) * index + verticalBorder;
        float listW = (partsCount * (selectCollider.height + verticalMargin)) + (verticalBorder * 2);
        
        float locationY = (listW/2) - posY;

        Vector3 ret = new Vector3(
            this.transform.position.x,
            this.transform.position.y + locationY,
            this.transform.position.z - 2f);
        
        return ret;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
