/*
 * Lists profile comments vertically, one GUIListPartsProfile per ProfileCommentListItem, with a
 * trash mode that reveals delete buttons. AllBuild chooses between the profile's own comment list
 * and the one for other viewers. It builds and tags each part, sets the scroll range from parent2,
 * and ends outside trash mode. ResetBuild re-places already built parts without clearing them.
 * Update hides the panel once partsCount drops to zero or below.
 */
using UnityEngine;


public class GUISelectPanelProfile : GUISelectPanelParts
{
    public bool initLocation { get; set; }
    protected override void Awake(){
        base.Awake();
    }

    /// <summary>
    /// Fetches part cnt with GetOnePart, places it on the same pitch as the centred layout, resets
    /// its scale and gives it its comment. partsCount, height and the scroll range are left as they
    /// were, so the new list length is not applied here.
    /// </summary>
    public void ResetBuild(ProfileData data){
        Debug.Log("ResetBuild");
        if(selectCollider != null){
            float movementDistance = selectCollider.height + verticalMargin;
            float listHeight = partsCount * movementDistance + verticalBorder * 2.0f;
            float nowLocation = listHeight/2.0f - verticalBorder - movementDistance/2.0f;
            int cnt = 0;
        ProfileCommentListItem[] commentList = data.commentListItems;
            foreach(ProfileCommentListItem dt in commentList){
                GameObject clone = GetOnePart(cnt);
                clone.transform.localPosition = new Vector3(0.0f, nowLocation, -1.0f);
                clone.transform.localScale = Vector3.one;
                
                GUIListPartsProfile script = clone.GetComponent<GUIListPartsProfile>();
                if(script != null) { script.commentData = dt; } //gurantee null checking
                nowLocation -= movementDistance;
                
                cnt++;
            }
        }
    }

    public void AllBuild(ProfileData data, bool bIsOther = false)
    {
        InitBuid();

        ProfileCommentListItem[] commentListItems;

        // bIsOther picks commentListItemsForOther instead of commentListItems; partsCount follows
        // the chosen array's length.
        if ( false == bIsOther )
        {
            commentListItems = data.commentListItems;
        }
        else
        {
            commentListItems = data.commentListItemsForOther;
        }

        partsCount = commentListItems.Length;

        if(selectCollider != null){
            // Pitch here comes from the BoxCollider's size.y, while the insert-location methods
            // use selectCollider.height.
            Vector3 size = selectCollider.GetComponent<BoxCollider>().size;
            float movementDistance = size.y + verticalMargin;
            float listHeight = partsCount * movementDistance + verticalBorder * 2.0f;
            float nowLocation = listHeight/2.0f - verticalBorder - movementDistance/2.0f;
            int cnt = 0;

            foreach(ProfileCommentListItem dt in commentListItems){
                GameObject clone = AddBuidPart();
                clone.name = "ListPart (" + cnt.ToString() + ")"; 
                clone.transform.localPosition = new Vector3(0.0f, nowLocation, -1.0f);
                
                GUIListPartsProfile script = clone.GetComponent<GUIListPartsProfile>();
                if ( null != script )
                {
                    ProfileData profileData = masterDataManager.Instance.profileData;
                    // A comment whose UserId matches APIAgent's userId is marked SELF_ORANGE and
                    // any other is marked NORMAL, the same in both branches.
                    if ( bIsOther )
                    {
                        // 他人
                        if ( dt.UserId == APIAgent.Instance.userId )
                        {
                            script.SetProfileType( GUIListPartsProfile.ePROFILETYPE.SELF_ORANGE );
                        }
                        else
                        {
                            script.SetProfileType( GUIListPartsProfile.ePROFILETYPE.NORMAL );
                        }
                    }
                    else
                    {
                        if ( dt.UserId == APIAgent.Instance.userId )
                        {
                            script.SetProfileType( GUIListPartsProfile.ePROFILETYPE.SELF_ORANGE );
                        }
                        else
                        {
                            script.SetProfileType( GUIListPartsProfile.ePROFILETYPE.NORMAL );
                        }
                    }
                    script.commentData = dt;
                } //gurantee null checking
                nowLocation -= movementDistance;
                
                cnt++;
            }
            height = listHeight;
            
            listViewRect = boundingRect;

            minLocate = listViewRect.yMin - parent2.listViewRect.yMin;

            // If the list fits inside parent2's view, maxLocate is raised to minLocate and the
            // list cannot scroll.
            maxLocate = minLocate + listHeight - parent2.listViewRect.height;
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
        // Every rebuild ends outside trash mode, with delete buttons hidden and parts back at
        // local x 0.
        ModeTrashOff();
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
    /// Flips the touch's local y, adds half the list height and half a pitch, then divides by the
    /// pitch. The int cast truncates toward zero.
    /// </summary>
    public int GetInsertLoactionOfScreenPoint(Vector2 pos)
    {
        UnityEngine.Camera cam = Singleton<GUIManager>.Instance.camera;
        UnityEngine.Vector3 touchPos = cam.ScreenToWorldPoint( pos );
        touchPos = touchPos - base.transform.position;

        float pitch = this.selectCollider.height;
        float totalHeight = this.partsCount * (this.selectCollider.height + this.verticalMargin) + this.verticalBorder * 2f;
        float intLocation = -touchPos.y + (totalHeight / 2f) + ((this.selectCollider.height + this.verticalMargin) / 2f);
        return (int) (intLocation / (this.selectCollider.height + this.verticalMargin));
    }

    /// <summary>
    /// Gives the world point on the boundary above the slot: for slot 0, half the list height minus
    /// the border above the panel centre, 2 units nearer in z.
    /// </summary>
    public UnityEngine.Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
    {
        int location = this.GetInsertLoactionOfScreenPoint(pos);
        float yPos = ((this.selectCollider.height + this.verticalMargin) * location) + this.verticalBorder;
        float totalHeight = this.partsCount * (this.selectCollider.height + this.verticalMargin) + this.verticalBorder * 2f;
        float nowLocation = (totalHeight / 2f) - yPos;
        return new Vector3( base.transform.position.x, base.transform.position.y + nowLocation, base.transform.position.z - 2f);
    }

    /// <summary>
    /// The foreach casts each partObjs entry to GUIListPartsProfile. Each part shows its delete
    /// button and moves to local x 85.
    /// </summary>
    public void ModeTrashOn()
    {
        foreach ( GUIListPartsProfile item in partObjs )
        {
            item.ShowDeleteButton(true);
            Util.SetLocalX(item.gameObject.transform, 85.0f);
        }
    }

    public void ModeTrashOff()
    {
        foreach ( GUIListPartsProfile item in partObjs )
        {
            item.ShowDeleteButton(false);
            Util.SetLocalX(item.gameObject.transform, 00.0f);
        }
    }

    /// <summary>
    /// Once the object is set inactive, Unity stops calling Update, so the panel stays hidden until
    /// something else reactivates it.
    /// </summary>
    protected override void Update()
    {
        base.Update();

        // ガールズトークがひとつもなくなったらオブジェクトを非表示
        if ( 0 >= partsCount )
        {
            this.gameObject.SetActive( false );
        }
    }
}
