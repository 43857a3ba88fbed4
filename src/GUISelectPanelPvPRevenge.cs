/*
 * Builds a horizontal strip of GUIListPartsPvPRevenge parts, one per PvPRevenger, and limits how
 * far it can scroll inside the parent view. AllBuild clears old parts and places the new ones
 * right to left at a fixed pitch, calling ShowGUI on each. It then clamps selectLoc between
 * minLocate and maxLocate from the strip width. The insert-location methods reverse that pitch to
 * map a screen point to a column slot and a world drop point.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// AllBuild reads only how many revengers there are, not their contents.
/// </summary>
public class PvPRevenger
{
    List<MonsterData> monsters = new List<MonsterData>();
}

public class GUISelectPanelPvPRevenge : GUISelectPanelPartsLR
{
    public bool initLocation { get; set; }
    private float lastWidth;

    protected override void Awake(){
        base.Awake();
        // Applied after base.Awake(), so this panel starts with FreeScrollMode off.
        FreeScrollMode = false;
        foreach(Transform tran in transform){
            if(tran.name == String.Empty){
            }
        }
    }

    public void AllBuild(List<PvPRevenger> revengers)
    {
        InitBuid();
        GameObject clone = null;
        
        partsCount = revengers.Count;
        if(selectCollider != null){
            // With width 200, margin 20, border 10 and three revengers, listWidth is 3*220+20 =
            // 680 and parts sit at 340-10-110 = 220, then 0 and -220.
            float movementDistance = selectCollider.width + horizontalMargin;
            float listWidth = partsCount * movementDistance + horizontalBorder * 2.0f;
            float nowLocation = listWidth/2.0f - horizontalBorder - movementDistance/2.0f;
            float eachLocation = 0.0f;
            int cnt = 0;

            foreach(PvPRevenger pv in revengers){
                clone = AddBuidPart();
                clone.name = cnt.ToString(); 
                clone.transform.localPosition = new Vector3(nowLocation, eachLocation, -5.0f);
                GUIListPartsPvPRevenge script = clone.GetComponent<GUIListPartsPvPRevenge>();
                script.ShowGUI();

                nowLocation -= movementDistance;
                cnt++;
            }
            width = listWidth;
            lastWidth = width;
            
            listViewRect = boundingRect;

            minLocate = listViewRect.xMin - parent.listViewRect.xMin;
            // The overflow past the parent's view width sets the scroll span. If there is none,
            // maxLocate is raised to minLocate.
            maxLocate = minLocate + listWidth - parent.listViewRect.width;
            if (maxLocate < minLocate)
            {
                maxLocate = minLocate;
            }
            
            // initLocation forces one jump back to minLocate and is cleared once used.
            if(minLocate > selectLoc || initLocation)
            {
                selectLoc = minLocate;
                initLocation = false;
            }
            if(maxLocate < selectLoc)
            {
                selectLoc = maxLocate;
            }
            // Repeats the range calculation with width, equal to listWidth at this point, and logs
            // the result.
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
    /// Local x is flipped because column 0 is at the right end. In the three-part example, x 0
    /// gives (0+340+110)/220 = 2.05, so slot 2.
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
    /// Slot 2 gives xPos 2*220+10 = 450 and offset 340-450 = -110, the gap between the second and
    /// third parts, 2 units nearer in z.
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
