/*
 * Builds a centred vertical list of result parts, one per PresentListItem, and clamps the scroll
 * position against the parent's view. AllBuild lays rows from the top down, gives each
 * GUIListPartsPresentBoxResult its item, and records the list's top edge and height. It then
 * derives minLocate and maxLocate from boundingRect and parent's listViewRect. The insert-location
 * methods reverse the same pitch to turn a screen point into a row slot and a world drop point.
 */
using System.Collections.Generic;

using UnityEngine;

public class GUISelectPanelPresentBoxResult : GUISelectPanelParts
{
    [SerializeField]
    private float startPosY;
    /// <summary>
    /// Copy of height taken at the end of each build.
    /// </summary>
    private float lastHeight;

    
    public bool initLocation { get; set; }

    protected override void Awake()
    {
        base.Awake();
    }

    public void AllBuild(List<PresentListItem> datas)
    {
        InitBuid();

        partsCount = datas.Count;
        if(selectCollider != null) 
        {
            float movementDistance = selectCollider.height + verticalMargin;
            float listHeight = partsCount * movementDistance + verticalBorder * 2.0f;
            float nowLocation = listHeight / 2.0f - verticalBorder - movementDistance / 2.0f;
            // For a 370-high list with pitch 110 and border 20, this is 110+55+20 = 185, which is
            // listHeight/2.
            startPosY = nowLocation + (movementDistance / 2.0f) + verticalBorder;
            int cnt = 0;
            foreach(PresentListItem dt in datas) // 各アイコンにデータを渡す
            {
                GameObject clone = AddBuidPart();
                clone.name = " (" + cnt.ToString() + ")"; 
                cnt++;
                // Rows sit at local x 0 and 5 units toward the camera from the panel.
                clone.transform.localPosition = new Vector3(0.0f, nowLocation, -5.0f);
                
                GUIListPartsPresentBoxResult script = clone.GetComponent<GUIListPartsPresentBoxResult>();
                if(script != null) { script.item = dt; } //guarantee null checking
                nowLocation -= movementDistance;
            }
            height = listHeight;
            lastHeight = height;

            listViewRect = boundingRect;

// ＿－－－－ スクロールリスト用の計算　＿－－－－
            minLocate = listViewRect.yMin - parent.listViewRect.yMin;
            // A list shorter than the parent's view gets maxLocate equal to minLocate, so it
            // cannot scroll; selectLoc is then kept inside that range.
            maxLocate = minLocate + listHeight - parent.listViewRect.height;
            if (maxLocate < minLocate)
            {
                maxLocate = minLocate;
            }
            if(minLocate > selectLoc || initLocation)
            {
                selectLoc = minLocate;
                initLocation = false;
            }
            if(maxLocate < selectLoc)
            {
                selectLoc = maxLocate;
            }
        }
    }

    private void InitMinMaxLocation()
    {
        listViewRect = boundingRect;
        minLocate = listViewRect.yMin - parent.listViewRect.yMin;
        maxLocate = minLocate + height - parent.listViewRect.height;
        if (maxLocate < minLocate)
        {
            maxLocate = minLocate;
        }
        if(minLocate > selectLoc || initLocation)
        {
            selectLoc = minLocate;
            initLocation = false;
        }
        if(maxLocate < selectLoc)
        {
            selectLoc = maxLocate;
        }
    }



    /// <summary>
    /// The slot comes from flipping local y, adding half the list height and half a pitch, and
    /// truncating after dividing by the pitch. Because the cast truncates toward zero, results
    /// between -1 and 1 both give slot 0.
    /// </summary>
    public int GetInsertLoactionOfScreenPoint( Vector2 pos )
    {
        Camera cam = Singleton<GUIManager>.Instance.camera;
        Vector3 pos2 = cam.ScreenToWorldPoint( pos ) - transform.position;
        
        float pitch = selectCollider.height;
        float totalHeight = partsCount * (selectCollider.height + verticalMargin) + verticalBorder*2.0f;
        float intLocation = -pos2.y + (totalHeight/2.0f) + ((selectCollider.height + verticalMargin)/2.0f );
        
        return (int) ( intLocation / (selectCollider.height + verticalMargin) );
    }
    
    /// <summary>
    /// Rebuilds the y offset of the boundary above the chosen slot. For slot 0 this is listHeight/2
    /// minus the border, the top edge of the first row.
    /// </summary>
    public UnityEngine.Vector3 GetInsertLoactionOfPanelPoint( UnityEngine.Vector2 pos )
    {
        int insert_location = GetInsertLoactionOfScreenPoint(pos);
        
        float yPos = (selectCollider.height + verticalMargin) * insert_location + verticalBorder;
        float listHeight = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2.0f;
        float nowLocation = listHeight/2.0f - yPos ;
        Vector3 dropLocation = new Vector3( transform.position.x , transform.position.y + nowLocation , transform.position.z- 2.0f );
        
        return dropLocation;
    }   
}
