/*
 * Shows a horizontal news strip built from a fixed set of entries filled in Awake, using the
 * left-right panel base GUISelectPanelPartsLR. AllBuild lays out one GUIListPartsFriendNews part
 * per entry from right to left and widens the BoxCollider to the whole strip. It then computes the
 * horizontal scroll range, with or without a parent view, and calls InitMinMaxLocation, which
 * recomputes that range from width and logs both limits. The insert-location pair works as in the
 * vertical panels but along x.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one news entry (monster ID, user name, description and a new flag), all set once by the
/// constructor.
/// </summary>
public class DummyNewsData
{
    public int monsterID;
    public string UserName;
    public string Desc;
    public bool isNew;
	
    public DummyNewsData(int _mid, string un, string d, bool isN)
	{
		this.monsterID = _mid;
		this.UserName = un;
		this.Desc = d;
		this.isNew = isN;
	}
}

public class GUISelectPanelFriendNews : GUISelectPanelPartsLR
{
    public bool initLocation { get; set; }
    private List<DummyNewsData> fnews;
    /// <summary>
    /// Public, but AllBuild overwrites it with the part width plus horizontalMargin.
    /// </summary>
    public float partW = 1;
    private float lastWidth = 0f;

    protected override void Awake()
    {
        base.Awake();

        // Free scrolling is turned off and the arrow offset set to 300 before any build.
        this.FreeScrollMode = false;
        this.arrowOffestX = 300.0f;
        
		// AllBuild reads fnews, so it has to run after Awake has filled these seven entries.
		this.fnews = new List<DummyNewsData>();
		this.fnews.Add(new DummyNewsData(1, "Friend1", "passed level 2", true));
		this.fnews.Add(new DummyNewsData(2, "Friend2", "passed level 2", true));
		this.fnews.Add(new DummyNewsData(3, "Friend3", "passed level 3", false));
		this.fnews.Add(new DummyNewsData(4, "Friend4", "passed level 4", false));
		this.fnews.Add(new DummyNewsData(5, "Friend5", "passed level 21", false));
		this.fnews.Add(new DummyNewsData(6, "Friend6", "passed level 999", false));
		this.fnews.Add(new DummyNewsData(7, "Friend7", "passed level 2", false));
    }

    public void AllBuild()
    {
        InitBuid();
        
        partsCount = this.fnews.Count;
        
        if (selectCollider != null)
        {
            partW = selectCollider.width + horizontalMargin; //1部品の幅
            float listAllW = (partsCount * partW) + (horizontalBorder * 2); //リスト全体の幅
			// Entries start at the right and move left. Example: width 200 and margin 20 give
			// partW 220; three entries with horizontalBorder 10 give listAllW 680, so startPosX is
			// 340 - 10 - 110 = 220, and entries land at 220, 0 and -220.
			float startPosX = (listAllW / 2) - horizontalBorder - (partW / 2);
            float startYpos = 0;
            
            int i = 0;
			for( int _k = 0; _k < partsCount; ++_k) 
            {
                GameObject partsObj = AddBuidPart();
                partsObj.name = i.ToString();
               
                i++;
                partsObj.transform.localPosition = new Vector3(startPosX, startYpos, - 10);
                // Not null-checked, so every part must carry GUIListPartsFriendNews; ShowGUI runs
                // right after newsData is set.
                GUIListPartsFriendNews modelData = partsObj.GetComponent<GUIListPartsFriendNews>();
                modelData.newsData = this.fnews[_k];
                modelData.ShowGUI();

				startPosX -= partW;
            }

            width = listAllW;
			// Requires a BoxCollider on this object; its x size becomes the strip width.
			BoxCollider bcol = base.gameObject.GetComponent<BoxCollider>();
            Vector3 size = bcol.size;
            size.x = listAllW;
			bcol.size = size;

			this.lastWidth = width;

            listViewRect = boundingRect;
            if (parent != null)
            {
                minLocate = listViewRect.xMin - parent.listViewRect.xMin;
                maxLocate = minLocate + listAllW - parent.listViewRect.width;
            }
            else
            {
                // Without a parent view, the range runs from this strip's xMin across its full
                // width.
                minLocate = listViewRect.xMin;
                maxLocate = minLocate + listAllW;
            }
       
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

            // Recomputes the same range from width, which now equals listAllW, and logs it.
            InitMinMaxLocation();
        }
    }

    void InitMinMaxLocation()
    {
        listViewRect = boundingRect;
        if( parent != null)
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

        if (minLocate > this.selectLoc || this.initLocation)
        {
            this.selectLoc = minLocate;
            this.initLocation = false;
        }

        if (maxLocate < this.selectLoc)
        {
            this.selectLoc = maxLocate;
        }
        Debug.Log("############_MIN_LOCATE = " + minLocate.ToString());
        Debug.Log("############_MAX_LOCATE = " + maxLocate.ToString());
    }

    public int GetInsertLoactionOfScreenPoint(Vector2 pos)
    {
        Camera cam = GUIManager.Instance.camera;
        Vector3 localPos = cam.ScreenToWorldPoint(pos) - this.transform.position;
        
        float listW = (partsCount * (selectCollider.width + horizontalMargin)) + (horizontalBorder * 2);

        // The x offset is negated, so points further right give smaller indices, matching entry 0
        // placed rightmost.
        float locationY = ((-localPos.x) + (listW/2) + ((selectCollider.width + horizontalMargin) / 2)) ;
        
        return (int)(locationY  / (selectCollider.width + horizontalMargin));
    }
    
    public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
    {
        int index = this.GetInsertLoactionOfScreenPoint(pos);
        
        // Same boundary arithmetic as the vertical panels, applied to x, while y stays at the
        // panel's y.
        float posY = (selectCollider.width + horizontalMargin) * index + horizontalBorder;
        float listW = (partsCount * (selectCollider.width + horizontalMargin)) + (horizontalBorder * 2);
        
        float locationY = (listW/2) - posY;

        Vector3 ret = new Vector3(
            this.transform.position.x + locationY,
            this.transform.position.y,
            this.transform.position.z - 2f);
        
        return ret;
    }
}
