/*
 * Builds a vertical list with one part per PresentListItem and works out how far that list may
 * scroll inside its parent view. AllBuild clears the old parts, clones the new ones from top to
 * bottom and hands each part its item. It then sets minLocate, maxLocate and selectLoc from the
 * list height and parent2's view rect. The two insert-location methods map a screen point back
 * onto the same row pitch, first to a row index and then to a world point.
 */
using System.Collections.Generic;

using UnityEngine;

public class GUISelectPanelPresentBoxDialog : GUISelectPanelParts
{
    public bool initLocation { get; set; }

    protected override void InitChild(Transform tran)
    {
        base.InitChild(tran);
    }

    public override void ShowGUI()
    {
        base.ShowGUI();
    }

    /// <summary>
    /// Turns off the part's own GUICollider and those of its children, for every part in partObjs;
    /// when no parts were ever built, partObjs is null and nothing happens.
    /// </summary>
    public void AllDisableCollider()
    {
        if(null != partObjs){
            foreach(GUIListPart part in partObjs){
                GUICollider[] colliders = part.GetComponentsInChildren<GUICollider>();
                foreach(GUICollider coll in colliders){
                    coll.activeCollider = false;
                }

                GUICollider coll2 = part.GetComponent<GUICollider>();
                if(null != coll2){
                    coll2.activeCollider = false;
                }
            }
        }
    }
    public void AllBuild(List<PresentListItem> datas)
    {
        InitBuid();

        partsCount = datas.Count;
        if(selectCollider != null){
            // Row pitch is collider height plus margin. With height 100, margin 10, border 20 and
            // three items, the list is 3*110+40 = 370 tall and the first row centre is 185-20-55 =
            // 110, plus 60 here gives 170, then 60 and -50.
            float movementDistance = selectCollider.height + verticalMargin;
            float listHeight = partsCount * movementDistance + verticalBorder * 2.0f;
            float nowLocation = listHeight/2.0f - verticalBorder - movementDistance/2.0f+60;
            float eachLocation = horizontalBorder;
            int cnt = 0;
            
            foreach(PresentListItem dt in datas){
                GameObject clone = AddBuidPart();
                    clone.name = " (" + cnt.ToString() + ")"; 
                cnt++;
                clone.transform.localPosition = new Vector3(eachLocation, nowLocation, -5.0f);
                GUIListPartsPresentBase script = clone.GetComponent<GUIListPartsPresentBase>();
                if(script != null) { script.item = dt; }//gurantee null checking
                nowLocation -= movementDistance;
            }
            height = listHeight;

            listViewRect = boundingRect;

            // The scroll range starts at this list's offset from the parent's view. When the list
            // is shorter than the view, maxLocate would fall below minLocate, so it is raised to
            // minLocate and there is nothing to scroll.
            minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
            maxLocate = minLocate + listHeight - parent2.listViewRect.height;
            if (maxLocate < minLocate)
            {
                maxLocate = minLocate;
            }
            // initLocation is a one-shot request to jump to the top; it is cleared as soon as it
            // is honoured.
            if(minLocate > selectLoc || initLocation)
            {
                selectLoc = minLocate;
                initLocation = false;
            }
            if(maxLocate < selectLoc)
            {
                selectLoc = maxLocate;
            }

            // After the clamps above, a rebuild always leaves selectLoc at minLocate, the top of
            // the list.
            selectLoc = minLocate;
            }
    }

    private void InitMinMaxLocation()
    {
        listViewRect = boundingRect;
        minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
        maxLocate = minLocate + height - parent2.listViewRect.height;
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
    /// Flips the point's local y, shifts it by half the list height and half a pitch, then divides
    /// by the pitch and truncates toward zero. With pitch 110 and height 370, local y 110 (the
    /// first row's centre, ignoring the +60 shift) gives (-110+185+55)/110 = 1.18, so 1.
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
    /// Returns the world point on the boundary above slot index, 2 units nearer in z. For slot 1 in
    /// the 370-high list, yPos is 130 and the offset is 185-130 = 55, the line between the first
    /// and second rows.
    /// </summary>
    public UnityEngine.Vector3 GetInsertLoactionOfPanelPoint( UnityEngine.Vector2 pos )
    {
        int insert_location = GetInsertLoactionOfScreenPoint(pos);
        
        float yPos = (selectCollider.height + verticalMargin) * insert_location + verticalBorder;
        float listHeight = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2.0f;
        float nowLocation = listHeight/2.0f - yPos ;
        Vector3 dropLocation = new Vector3( transform.position.x , transform.position.y + nowLocation , transform.position.z - 2.0f );
        
        return dropLocation;
    }   
}
