/*
 * Builds the list of friends to choose as message recipients and sizes a border background sprite
 * to fit it. AllBuild creates one GUIListPartsFriendMessageSelect row per friend, stores the
 * list's top edge and height, and sets the scroll range against parent's view. If exspBoderBg is
 * assigned, AllBuild then moves it to that top edge and stretches it to the list height. The
 * insert-location pair converts between screen points and row boundaries.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISelectPanelFriendMessage : GUISelectPanelParts
{
    [SerializeField]
    public exSpriteBorder		exspBoderBg;

    /// <summary>
    /// Top edge of the list in local space, kept from the last AllBuild for placing exspBoderBg.
    /// </summary>
    private float startPosY;
    /// <summary>
    /// List height from the last AllBuild, copied into exspBoderBg.height.
    /// </summary>
    private float lastHeight;
	
    public bool initLocation { get; set; }
    
    protected override void Awake()
    {
        base.Awake();
    }

    public void AllBuild(List<userFriendData> datas)
    {
        InitBuid();
        
        partsCount = datas.Count;
        
        if (selectCollider != null)
        {
            float partH = selectCollider.height + verticalMargin; //1部品の高さ
            float listAllH = (partsCount * partH) + (verticalBorder * 2); //リスト全体の高さ
            // This local shadows the startPosY field, which is written through this below.
            float startPosY = (listAllH / 2) - verticalBorder - (partH / 2);

            // Adding back half a row and the border gives listAllH / 2. Example: listAllH 370,
            // border 20 and partH 110 put the first row at 110 and the field at 185.
            this.startPosY = startPosY + (partH / 2) + (verticalBorder);
            
            int i = 0;
            foreach( userFriendData data in datas)
            {
                GameObject partsObj = AddBuidPart(false);
                partsObj.name = data.UserName + " (" + i.ToString() + ")";
               
                i++;
                partsObj.transform.localPosition = new Vector3(0, startPosY, - 5);
                GUIListPartsFriendMessageSelect modelData = partsObj.GetComponent<GUIListPartsFriendMessageSelect>();
                if (modelData != null)
                {
                    modelData.friendStatus = data;
                }

                startPosY -= partH;
            }

            height = listAllH;
            lastHeight = height;
            listViewRect = boundingRect;
            
            minLocate = listViewRect.yMin - parent.listViewRect.yMin;
            maxLocate = minLocate + listAllH - parent.listViewRect.height;
        
            if (maxLocate < minLocate)
                maxLocate = minLocate;
       
            // initLocation forces a single reset to minLocate and is then cleared.
            if (minLocate > this.selectLoc || this.initLocation)
            {
                this.selectLoc = minLocate;
                this.initLocation = false;
            }
                       
            if (maxLocate < this.selectLoc)
            {
                this.selectLoc = maxLocate;
            }
            
            // Skipped when no background sprite is assigned, so the list still builds without one.
            if( null != exspBoderBg )
            {
	            exspBoderBg.gameObject.transform.localPosition 
	                	= new Vector3( exspBoderBg.gameObject.transform.localPosition.x
	                				 , this.startPosY
	                				 , exspBoderBg.gameObject.transform.localPosition.z
		                			 );
	            exspBoderBg.height  = this.lastHeight;
            }
        }
    }   
    
    /// <summary>
    /// Recomputes the scroll range from the stored height, keeping selectLoc within it.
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
    /// Screen point to row index, truncating toward zero, with the same arithmetic as the other
    /// vertical panels.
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
    /// Index back to a world point on the row boundary, 2 units lower in z.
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
