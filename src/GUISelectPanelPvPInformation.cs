/*
 * Builds a horizontal strip with one GUIListPartsPvPLevel per PvPMyLevel entry and limits how far
 * it can scroll sideways in the parent view. AllBuild sets the parts out at a fixed pitch,
 * starting at the right end and moving left, and shows each one. It then computes minLocate and
 * maxLocate from x positions and widths. The insert-location methods map a screen x back to a
 * column slot and a world drop point.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// AllBuild uses only how many of these entries there are.
/// </summary>
public class PvPMyLevel
{
    List<MonsterData> monsters = new List<MonsterData>();


}

public class GUISelectPanelPvPInformation : GUISelectPanelPartsLR
{
    private float lastWidth;

    public bool initLocation { get; set; }
    protected override void Awake(){
        base.Awake();
        // Set after base.Awake(), so this panel starts with FreeScrollMode off.
        FreeScrollMode = false;
        foreach(Transform tran in transform){
            if(tran.name == String.Empty){
            }
        }
    }

    public void AllBuild(List<PvPMyLevel> myLevel)
    {
        InitBuid();

        GameObject clone = null;
        
        partsCount = myLevel.Count;
        if(selectCollider != null){
            // Pitch is collider width plus margin. With width 200, margin 20, border 10 and two
            // entries, listWidth is 2*220+20 = 460 and the first part sits at 230-10-110 = 110,
            // the second at -110.
            float movementDistance = selectCollider.width + horizontalMargin;
            float listWidth = partsCount * movementDistance + horizontalBorder * 2.0f;
            float nowLocation = listWidth/2.0f - horizontalBorder - movementDistance/2.0f;
            float eachLocation = 0.0f;
            int cnt = 0;
            
            foreach(PvPMyLevel pv in myLevel){
                clone = AddBuidPart();
                clone.name = cnt.ToString(); 
                clone.transform.localPosition = new Vector3(nowLocation, eachLocation, -5.0f);
                GUIListPartsPvPLevel script = clone.GetComponent<GUIListPartsPvPLevel>();
                script.ShowGUI();
                
                nowLocation -= movementDistance;
                cnt++;
            }
            width = listWidth;
            lastWidth = width;
            
            listViewRect = boundingRect;

            minLocate = listViewRect.xMin - parent.listViewRect.xMin;
            // A strip narrower than the parent's view gets maxLocate raised to minLocate and
            // cannot scroll.
            maxLocate = minLocate + listWidth - parent.listViewRect.width;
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
            // Recomputes the same range from width, which now equals listWidth, and logs it.
            InitMinMaxLocation();
        }
    }

    private void InitMinMaxLocation()
    {
        listViewRect = boundingRect;
        minLocate = listViewRect.xMin - parent.listViewRect.xMin;
        maxLocate = minLocate + width - parent.listViewRect.width;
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
        Debug.Log("############_MIN_LOCATE = " + minLocate);
        Debug.Log("############_MAX_LOCATE = " + maxLocate);
    }



    /// <summary>
    /// Columns count from the right because the layout places the first part at the largest x. In
    /// the two-part example, local x 110 gives (-110+230+110)/220 = 1.05, so slot 1.
    /// </summary>
    public int GetInsertLoactionOfScreenPoint( Vector2 pos )
    {
        Camera cam = Singleton<GUIManager>.Instance.camera;
        Vector3 pos2 = cam.ScreenToWorldPoint( pos ) - transform.position;
        
        float pitch = selectCollider.width;
        float totalWidth = partsCount * (selectCollider.width + horizontalMargin) + horizontalBorder*2.0f;
        float intLocation = -pos2.x + (totalWidth/2.0f) + ((selectCollider.width + horizontalMargin)/2.0f );
        
        return (int) ( intLocation / (selectCollider.width + horizontalMargin) );
    }
    
    /// <summary>
    /// Slot 1 there gives xPos 230 and offset 0, the gap between the two parts. The point is 2
    /// units nearer in z.
    /// </summary>
    public UnityEngine.Vector3 GetInsertLoactionOfPanelPoint( UnityEngine.Vector2 pos )
    {
        int insert_location = GetInsertLoactionOfScreenPoint(pos);
        
        float xPos = (selectCollider.width + horizontalMargin) * insert_location + horizontalBorder;
        float totalWidth = partsCount * (selectCollider.width + horizontalMargin) + horizontalBorder * 2.0f;
        float nowLocation = totalWidth/2.0f - xPos ;
        Vector3 dropLocation = new Vector3( transform.position.x + nowLocation , transform.position.y , transform.position.z- 2.0f );
        
        return dropLocation;
    }   
}
