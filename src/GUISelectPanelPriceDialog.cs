/*
 * Shows a vertical list of ShakeMonsterRewardListItem rows in a dialog and keeps its scroll
 * position inside the parent view. The touch overrides record the start and latest touch points,
 * then pass the event to the base scroll handling. They do this only while activeCollider is on.
 * AllBuild rebuilds the parts, lays them 8 units below the centred layout and computes the scroll
 * range from parent2. The insert-location methods convert a screen point to a row slot and back to
 * a world drop point using the same pitch.
 */
using UnityEngine;

public class GUISelectPanelPriceDialog : GUISelectPanelParts
{
    public bool initLocation { get; set; }
    /// <summary>
    /// Latest touch point, updated by the began, moved and ended events.
    /// </summary>
    private UnityEngine.Vector2 nowPostion;
    /// <summary>
    /// Point where the current touch started.
    /// </summary>
    private UnityEngine.Vector2 beganPostion;

    protected override void InitChild(Transform tran){
        base.InitChild(tran);
    }

    public override void ShowGUI()
    {
        base.ShowGUI();
    }

    public override void OnTouchBegan(UnityEngine.Touch touch, UnityEngine.Vector2 pos)
    {
        // While activeCollider is off, the whole touch is ignored, so neither the recorded points
        // nor the base scroll state change.
        if ( !activeCollider )
        {
            return;
        }
        nowPostion = pos;
        beganPostion = pos;
        base.OnTouchBegan(touch, pos);
    }

    public override void OnTouchMoved(UnityEngine.Touch touch, UnityEngine.Vector2 pos)
    {
        if ( !activeCollider )
        {
            return;
        }
        nowPostion = pos;

        base.OnTouchMoved(touch, pos);
    }

    public override void OnTouchEnded(UnityEngine.Touch touch, UnityEngine.Vector2 pos, bool flag)
    {
        if ( !activeCollider )
        {
            return;
        }
        nowPostion = pos;

        base.OnTouchEnded(touch, pos, flag);
    }
    
    public void AllBuild(ShakeMonsterRewardListItem[] datas)
    {
        InitBuid();

        partsCount = datas.Length;
        if(selectCollider != null){
            // Pitch is collider height plus margin. The first row centre is half the list height
            // minus the border and half a pitch, then shifted down by 8.
            float movementDistance = selectCollider.height + verticalMargin;
            float listHeight = partsCount * movementDistance + verticalBorder * 2.0f;
            float nowLocation = listHeight/2.0f - verticalBorder - movementDistance/2.0f - 8.0f;
            float eachLocation = horizontalBorder;
            int cnt = 0;
            
            foreach(ShakeMonsterRewardListItem dt in datas){
                Debug.Log("dt : " + dt);
                GameObject clone = AddBuidPart();
                // Each clone is named after its reward's ShakeQuestId followed by its index.
                clone.name = dt.ShakeQuestId.ToString() + " (" + cnt.ToString() + ")"; 
                cnt++;
                clone.transform.localPosition = new Vector3(eachLocation, nowLocation, -5.0f);
                
                GUIListPartsPriceDialog script = clone.GetComponent<GUIListPartsPriceDialog>();
                if(script != null) { script.shakeMonsterRewardListItem = dt; } //gurantee null checking
                nowLocation -= movementDistance;
                
            }
            height = listHeight;
            
            listViewRect = boundingRect;

            // minLocate is the list's offset from parent2's view. maxLocate adds the overflow of
            // the list past that view; if the list fits, maxLocate is raised to minLocate.
            minLocate = listViewRect.yMin - parent2.listViewRect.yMin;

            maxLocate = minLocate + listHeight - parent2.listViewRect.height;
            if (maxLocate < minLocate)
            {
                maxLocate = minLocate;
            }
            // initLocation forces one jump to the top and is cleared once used.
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
        Debug.Log("FInitMinMaxLocation");
        listViewRect = boundingRect;
        // This range is measured against parent's view rect and uses the stored height.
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
    /// With pitch 110 and list height 370, a point at local y -110 gives (110+185+55)/110 = 3.18,
    /// so slot 3.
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
    /// Slot 3 in that list gives yPos 3*110+20 = 350 and offset 185-350 = -165, the bottom edge of
    /// the third row. The returned point is 2 units nearer in z.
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

    protected override void OnDestroy(){
        base.OnDestroy();
    }
}
