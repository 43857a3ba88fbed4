/*
 * Builds a vertical scrolling list of friend entries from the static friend list held by
 * UIFriendRequestDialogEX. Parts are stacked top to bottom around the panel's centre, and then the
 * scroll limits are derived. AllBuild creates the parts, sets height, the view rect and
 * minLocate/maxLocate, and clamps selectLoc into that range. ResetBuild only repositions and
 * reshows the first existing part. The two GetInsertLoaction methods map a screen point back to a
 * slot index and that slot's world position, using the slot pitch built from
 * selectCollider.height.
 */
using UnityEngine;

public class GUISelectPanelFriendRequest : GUISelectPanelParts {
    /// <summary>
    /// When set, the next build snaps selectLoc to minLocate and clears the flag again.
    /// </summary>
    public bool initLocation {
        get;
        set;
    }

    public GUISelectPanelFriendRequest() {
    }

    protected override void Awake() {
        base.Awake();
    }

    public void ResetBuild(ProfileData data) {
        Debug.Log("ResetBuild");

        // パーツ生成
        if (selectCollider != null) {
            // パーツの高さ
            float itemHeight = selectCollider.height + verticalMargin; // +垂直マージン
            // 配置範囲
            float range = partsCount * itemHeight + verticalBorder * 2;

            // 配置位置Ｙ
            float locationY = range / 2 - verticalBorder - itemHeight / 2;

            // Only part 0 is fetched and placed, at the top slot's y, and its scale is reset
            // before ShowGUI is called again.
            int no = 0;
            for (int idx = 0; idx < 1; ++idx) {
                GameObject part = GetOnePart(0);
                part.transform.localPosition = new Vector3(0, locationY, -1);
                part.transform.localScale = Vector3.one;
                GUIListPartsFriend partsListGui = part.GetComponent<GUIListPartsFriend>();
                if (partsListGui != null) {
                    partsListGui.ShowGUI();
                }

                locationY -= itemHeight;
                ++no;
            }
        }
    }

    public void AllBuild() {
        InitBuid();
        // A null static list leaves partsCount at 0, so no parts are built and range is just twice
        // verticalBorder.
        partsCount = 0;
        if (UIFriendRequestDialogEX.s_FriendList != null) {
            partsCount = UIFriendRequestDialogEX.s_FriendList.Count;
        }

        // パーツ生成
        if (selectCollider != null) {
            // パーツの大きさを取得
            Vector3 size = selectCollider.GetComponent<BoxCollider>().size;
            // パーツの高さ
            float itemHeight = size.y + verticalMargin; // +垂直マージン
            // 配置範囲
            float range = partsCount * itemHeight + verticalBorder * 2;

            // 配置位置Ｙ
            float locationY = range / 2 - verticalBorder - itemHeight / 2;

            int no = 0;
            // Slot y starts at the centre of the top slot and drops by one pitch per part, so the
            // stack is centred on the panel origin: for 3 parts, pitch 100 and border 10, range is
            // 320 and the parts sit at y 100, 0 and -100.
            for (int idx = 0; idx < partsCount; ++idx) {
                GameObject part = AddBuidPart(false);
                part.name = "ListPart (" + no.ToString() + ")";
                part.transform.localPosition = new Vector3(0, locationY, 1);
                GUIListPartsFriendBase partsListGui = part.GetComponent<GUIListPartsFriendBase>();
                if (partsListGui != null && UIFriendRequestDialogEX.s_FriendList != null) {
                    // Entries map to parts by index, so part i shows s_FriendList[i].
                    partsListGui.friendStatus = UIFriendRequestDialogEX.s_FriendList[idx];
                }
                locationY -= itemHeight;
                ++no;
            }

            this.height = range;
            this.listViewRect = this.boundingRect;
            // minLocate is this list's bottom edge measured from parent2's view; maxLocate adds
            // the part of range that does not fit in parent2's view height.
            this.minLocate = this.listViewRect.yMin - this.parent2.listViewRect.yMin;
            this.maxLocate = this.minLocate + range - this.parent2.listViewRect.height;
            // A list shorter than the view would give maxLocate below minLocate; collapsing the
            // two means no scrolling.
            if (this.maxLocate < this.minLocate) {
                this.maxLocate = this.minLocate;
            }
            // selectLoc is pulled up to minLocate when below it or when initLocation asks for a
            // reset, then capped at maxLocate, so it ends inside the limits.
            if (this.minLocate > selectLoc || initLocation) {
                selectLoc = this.minLocate;
                initLocation = false;
            }
            if (this.maxLocate < selectLoc) {
                selectLoc = this.maxLocate;
            }
        }
    }

    /// <summary>
    /// Same limits as AllBuild but from the stored height, so the result only matches the parts
    /// after a build has set height.
    /// </summary>
    private void InitMinMaxLocation() {
        this.listViewRect = this.boundingRect;
        this.minLocate = this.listViewRect.yMin - this.parent2.listViewRect.yMin;
        this.maxLocate = this.minLocate + height - this.parent2.listViewRect.height;
        if (this.maxLocate < this.minLocate) {
            this.maxLocate = this.minLocate;
        }
        if (this.minLocate > selectLoc || initLocation) {
            selectLoc = this.minLocate;
            initLocation = false;
        }
        if (this.maxLocate < selectLoc) {
            selectLoc = this.maxLocate;
        }
    }

    /// <summary>
    /// Takes the point's distance below the list's top edge, adds half a pitch and truncates by the
    /// pitch: with 3 parts, pitch 100 and border 10, a point level with the panel centre gives 0 +
    /// 160 + 50 = 210, so index 2.
    /// </summary>
    public int GetInsertLoactionOfScreenPoint(Vector2 pos) {
        Camera camera = GUIManager.Instance.camera;
        Vector3 worldPoint = camera.ScreenToWorldPoint(pos) - this.transform.position;

        float itemHeight = this.selectCollider.height;
        float range = partsCount * (selectCollider.height + verticalMargin) + this.verticalBorder * 2;

        float pointY = -worldPoint.y + range / 2f + (selectCollider.height + verticalMargin) / 2f; // +垂直マージン
        return (int)(pointY / (selectCollider.height + verticalMargin));
    }

    /// <summary>
    /// Converts the slot index back to a y offset from the panel centre and places the point 2
    /// units lower on z; index 2 in the example above gives 160 - 210 = -50.
    /// </summary>
    public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos) {
        int insertLocation = GetInsertLoactionOfScreenPoint(pos);

        float locationY = (selectCollider.height + verticalMargin) * insertLocation + verticalBorder;
        float range = partsCount * (selectCollider.height + verticalMargin) + this.verticalBorder * 2;
        float y = range / 2f - locationY;

        Vector3 point = new Vector3(this.transform.position.x, this.transform.position.y + y, this.transform.position.z - 2);
        return point;
    }

    protected override void Update() {
        base.Update();
    }
}
