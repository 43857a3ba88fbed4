/*
 * Builds a vertical ranking list from an array of ranking entries, with at most 100 rows, on top
 * of the scroll panel behaviour inherited from GUISelectPanelParts. AllBuild lays out one part per
 * entry from the top down. It then resizes the BoxCollider to the full list height through
 * _ListHalfSize and derives the scroll range minLocate..maxLocate against parent2's view
 * rectangle. The touch overrides record the touch position and pass the event on to the base
 * class, but only while activeCollider is set.
 */
using UnityEngine;
 
public class GUISelectPanelEndlesDungeonRanking : GUISelectPanelParts
{
    //---------------------------------------------------------------
    private GameObject _TopBorder = null;
    public GameObject TopBorder
    {
        set { _TopBorder = value; }
    }
    
    private GameObject _BottomBorder = null;
    public GameObject BottomBorder
    {
        set { _BottomBorder = value; }
    }
    
    /// <summary>
    /// Half of the last built list height; UpdateColliderArea doubles it back into the collider
    /// height, and InitMinMaxLocation extends the scroll range by it.
    /// </summary>
    private float _ListHalfSize = 0f;
    
    /// <summary>
    /// Chooses where SetupPanelStartPosition puts the list: Top uses minLocate, Bottom uses
    /// maxLocate, and Center falls through to 0.
    /// </summary>
    public enum StartType
    {
        Top = 0,
        Center,
        Bottom,
    }
    
    [SerializeField]
    private GUISelectPanelEndlesDungeonRanking.StartType _StartPoint;
    
    private Vector2 nowPostion = Vector2.zero;
    private Vector2 beganPostion = Vector2.zero;
    
    private float hitWait = 0;
    
    public bool initLocation { get; set; }
    //---------------------------------------------------------------

    //---------------------------------------------------------------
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
        // While the collider is inactive the touch is dropped here, so the base class never
        // receives it.
        if (!this.activeCollider)
            return;

        Debug.Log ("OnTouchBegan");
        nowPostion = pos;
        beganPostion = pos;
        base.OnTouchBegan(touch, pos);
    }

    public override void OnTouchMoved(Touch touch, Vector2 pos)
    {
        if (!this.activeCollider)
            return;

        Debug.Log ("OnTouchMoved");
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
    
    //---------------------------------------------------------------

    //---------------------------------------------------------------

    public void AllBuild(DungeonEndlessRankingListItem[] rankList)
    {
        InitBuid();
        
        partsCount = rankList.Length;
        // Entries past the 100th are never built, while rankList itself is left whole.
        if (rankList.Length > 100)
        {
            partsCount = 100;
        }
        
        if (selectCollider != null)
        {
            float partH = selectCollider.height + verticalMargin; //1部品の高さ
            float listAllH = (partsCount * partH) + (verticalBorder * 2); //リスト全体の高さ
            // Centre of the first row, measured from the panel centre. Example: height 100 and
            // margin 10 give partH 110; 3 rows with verticalBorder 20 give listAllH 370, so
            // startPosY is 185 - 20 - 55 = 110 and the rows sit at 110, 0 and -110.
            float startPosY = (listAllH / 2) - verticalBorder - (partH / 2);

            for (int i=0; i < partsCount; i++)
            {
                GameObject partsObj = AddBuidPart(true);
                partsObj.name = i.ToString() + "_RankingListItem";
                
                partsObj.transform.localPosition = new Vector3(0, startPosY, -10);
                
                GUIListPartsEndlessDungeonRanking modelData = partsObj.GetComponent<GUIListPartsEndlessDungeonRanking>();
                
                // A row without a GUIListPartsEndlessDungeonRanking component is still placed but
                // gets no entry.
                if (modelData != null)
                {
                    modelData.Data = rankList[i];
                }

                startPosY -= partH;
            }

            height = listAllH;
            
            _ListHalfSize = listAllH / 2;
            
            // Stretches this object's BoxCollider so its height matches listAllH before
            // boundingRect is copied.
            UpdateColliderArea();
            
            listViewRect = boundingRect;
            
            // minLocate is the gap between the yMin of this list and of parent2's view, and
            // maxLocate adds the part of the list that does not fit in that view. A list shorter
            // than the view gets maxLocate raised to minLocate, leaving no scroll travel.
            minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
            maxLocate = minLocate + listAllH - parent2.listViewRect.height;

            if (maxLocate < minLocate)
                maxLocate = minLocate;
                
            // initLocation forces a single reset to minLocate and is cleared, so later builds keep
            // the current position unless it is set again.
            if (minLocate > this.selectLoc || this.initLocation)
            {
                this.selectLoc = minLocate;
                this.initLocation = false;
            }
            
            if (maxLocate < this.selectLoc)
            {
                this.selectLoc = maxLocate;
            }

            this.selectLoc = minLocate;
        }
    }   
    
    //---------------------------------------------------------------

    protected override void Update()
    {
        base.Update();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
    
    //---------------------------------------------------------------

    void UpdateColliderArea()
    {
        // Only the y size changes and x and z keep their values; without a BoxCollider nothing
        // happens.
        BoxCollider myCollider = GetComponent<BoxCollider>();
        if (myCollider != null)
        {
            Vector3 size = myCollider.size;            
            size.y = _ListHalfSize * 2f;            
            myCollider.size = size;
        }
    }
    
    void SetupPanelStartPosition()
    {
        float posY = 0;
        
        if (_StartPoint == StartType.Bottom)
            posY = maxLocate;
        
        if (_StartPoint == StartType.Top)
            posY = minLocate;
        
        // Writes through the SelectLoc property, not the selectLoc field that AllBuild uses.
        SelectLoc = posY;
    }
    
    void InitMinMaxLocation()
    {
        float panelTopY = 0f; //画面上辺
        float panelBotY = 0f; //画面下辺
        float offsetHeight = 0f; //オフセット
        
        BoxCollider borderCollider = null;
        if (_BottomBorder != null)
            borderCollider = (_BottomBorder.collider as BoxCollider);
      
        // The lower edge is the top of the bottom border's collider; with no border or no
        // BoxCollider it falls back to half the screen height below zero.
        if (borderCollider != null)
            panelBotY = _BottomBorder.transform.position.y + borderCollider.extents.y;
        else          
            panelBotY = (Screen.height/2f) * -1;
        
        borderCollider = null;
        if (_TopBorder != null)
            borderCollider = (_TopBorder.collider as BoxCollider);
        
        if (borderCollider != null)
            panelTopY = _TopBorder.transform.position.y - borderCollider.extents.y;
        else
            panelTopY = (Screen.height/2f);
        
        offsetHeight = panelTopY - panelBotY;
        
        // offsetHeight is the visible height between the borders. Example: top 300, bottom -300
        // and _ListHalfSize 500 give offsetHeight 600, so minLocate is -300 - 500 + 600 = -200 and
        // maxLocate is 300 + 500 - 600 = 200.
        minLocate = panelBotY - _ListHalfSize + offsetHeight;
        maxLocate = panelTopY + _ListHalfSize - offsetHeight;
    }
    
}
