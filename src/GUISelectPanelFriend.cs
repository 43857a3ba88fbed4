/*
 * Shows the friend list as vertically stacked rows and adds a trash mode that slides every row
 * sideways and fades in its delete button. AllBuild creates one part per friend, records each
 * friend's build index by UserId in sortWark, and sets the scroll range against parent's view.
 * ResetBuild later restacks those same parts for a reordered list without creating new ones. The
 * insert-location pair turns a screen point into a row index, and that index back into a world
 * position between rows.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GUISelectPanelFriend : GUISelectPanelParts
{
    /// <summary>
    /// Duration in seconds of both the slide and the fade, in ModeTrashOn and in ModeTrashOff.
    /// </summary>
    [SerializeField]
    private float TrashMoveTime = 0.5f;
    
    /// <summary>
    /// Maps UserId to the index the friend had in the last AllBuild; ResetBuild reads it to find
    /// each part again.
    /// </summary>
    private Dictionary<int,int> sortWark = new Dictionary<int, int>();

    public bool initLocation { get; set; }

    protected override void Awake()
    {
        
        base.Awake();
    }
    
    public void ModeTrashOn()
    {
        // The typed foreach casts every entry of partObjs to GUIListPartsFriendBase, so each one
        // must be of that type or the cast throws.
        foreach ( GUIListPartsFriendBase b in partObjs)
        {
            b.deleteButton.SetActive(true);
            
            Util.DeleteITween(b.gameObject);
            // Slides the row to local x 85 while the tween below raises the delete button's alpha
            // from its current value to 1, so switching modes mid-fade continues from where the
            // fade stopped.
            iTween.MoveTo(b.gameObject, iTween.Hash("x",85f,"islocal",true,"time",TrashMoveTime,"easeType","linear"));
            
            exSprite exsp = b.deleteButton.GetComponent<exSprite>();
            iTween.ValueTo(b.gameObject, iTween.Hash(
                "from", exsp.color.a,
                "to", 1,
                "islocal", true,
                "time", TrashMoveTime,
                "easeType", "linear",
                "onupdate", new Action<object>((a) => {
                    exsp.color = new Color(exsp.color.r, exsp.color.g, exsp.color.b,(float)a);
                    }))
            );
        }
    }
    
    public void ModeTrashOff()
    {
        foreach ( GUIListPartsFriendBase p in partObjs)
        {
            // A per-iteration copy for the lambdas below to capture; under older C# foreach rules
            // the loop variable is shared by all iterations.
            GUIListPartsFriendBase pf = p;
            
            Util.DeleteITween(pf.gameObject);
            // Slides the row back to x 0 and, when done, sends ModeTrashOffComplete with the row's
            // delete button to this panel's GameObject.
            iTween.MoveTo(pf.gameObject, iTween.Hash("x",0f,"islocal",true,"time",TrashMoveTime,"easeType","linear",
                         "oncomplete","ModeTrashOffComplete", "oncompleteparams", pf.deleteButton,"onCompleteTarget", this.gameObject));
            
            exSprite exsp = pf.deleteButton.GetComponent<exSprite>();
            iTween.ValueTo(pf.gameObject, iTween.Hash(
                "from", exsp.color.a,
                "to", 0,
                "islocal", true,
                "time", TrashMoveTime,
                "easeType", "linear",
                "oncomplete", new Action<float>((a) => {
                    // The delete button is hidden only after its fade to 0 finishes, so it stays
                    // visible while fading.
                    pf.deleteButton.SetActive(false);
                    }),
                "onupdate", new Action<float>((a) => {
                    exsp.color = new Color(exsp.color.r, exsp.color.g, exsp.color.b,a);
                    }))
            );
        }
    }

    /// <summary>
    /// Every UserId in datas must have been in the list given to the last AllBuild, or the sortWark
    /// lookup throws KeyNotFoundException. Spacing uses partsCount from that build, so rows are
    /// restacked top-down in the new order within the same list height.
    /// </summary>
    public void ResetBuild(List<userFriendData> datas)
    {
        if (selectCollider != null)
        {
            float partH = selectCollider.height + verticalMargin; //1部品の高さ
            float listAllH = (partsCount * partH) + (verticalBorder * 2); //リスト全体の高さ
            float startPosY = (listAllH / 2) - verticalBorder - (partH / 2);

            foreach( userFriendData data in datas)
            {
                GameObject partsObj = GetOnePart(sortWark[data.UserId]);
                partsObj.transform.localPosition = new Vector3(0, startPosY, - 5);
                partsObj.transform.localScale = Vector3.one;
                startPosY -= partH;
            }
        }
    }

    public void AllBuild(List<userFriendData> datas)
    {
        // Cleared first so that the stored indices match only this build's order.
        sortWark.Clear();

        InitBuid();
        
        partsCount = datas.Count;
        
        if (selectCollider != null)
        {
            float partH = selectCollider.height + verticalMargin; //1部品の高さ
            float listAllH = (partsCount * partH) + (verticalBorder * 2); //リスト全体の高さ
            float startPosY = (listAllH / 2) - verticalBorder - (partH / 2);

            int i = 0;
            foreach( userFriendData data in datas)
            {
                GameObject partsObj = AddBuidPart(false);
                partsObj.name = data.UserName + " (" + i.ToString() + ")";
                partsObj.transform.localPosition = new Vector3(0, startPosY, - 5);
                // Dictionary.Add throws ArgumentException if two entries share a UserId.
                sortWark.Add(data.UserId,i);
                
                GUIListPartsFriendBase modelData = partsObj.GetComponent<GUIListPartsFriendBase>();
                if (modelData != null)
                {
                    modelData.friendStatus = data;
                }

                startPosY -= partH;
                i++;
            }

            height = listAllH;
            listViewRect = boundingRect;
            
            minLocate = listViewRect.yMin - parent.listViewRect.yMin;
            maxLocate = minLocate + listAllH - parent.listViewRect.height;
        
            if (maxLocate < minLocate)
                maxLocate = minLocate;
       
            // initLocation forces one reset to minLocate and is then cleared; otherwise selectLoc
            // is only pulled into the range.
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

    /// <summary>
    /// Recomputes the scroll range from the stored height without rebuilding rows, and keeps
    /// selectLoc inside it.
    /// </summary>
    void InitMinMaxLocation()
    {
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
    /// Maps a screen point to a row index. Example with partH 110, three rows and verticalBorder 20
    /// (listW 370): a point at the panel centre gives 0 + 185 + 55 = 240, and 240 / 110 truncates
    /// to 2. The cast truncates toward zero, so values from -110 up to 0 also give 0.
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
    /// Converts that index back into a world point on a row boundary. Continuing the example, index
    /// 2 gives posY 240 and locationY 185 - 240 = -55, the edge between the rows at 0 and -110; z
    /// is moved 2 lower.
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
}
