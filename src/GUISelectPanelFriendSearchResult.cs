/*
 * Lays out friend search results as a vertical list centred on the panel, with one part per unique
 * user ID, and records each user's build position in sortWark. AllBuild clears the old parts and
 * map, builds the parts, sets height and the scroll limits against parent's view, and clamps
 * selectLoc. ResetBuild later moves the same parts into a new order of the same users by looking
 * each one up in sortWark. The GetInsertLoaction methods turn a screen point into a slot index and
 * that slot's world position with the same pitch.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUISelectPanelFriendSearchResult : GUISelectPanelParts {
    // key : userID
    // value : liner idx
    private Dictionary<int, int> sortWark = new Dictionary<int, int>();

    public bool initLocation {
        get;
        set;
    }

    public GUISelectPanelFriendSearchResult() {
    }

    protected override void Awake() {
        base.Awake();
    }

    /// <summary>
    /// Places the parts in the order of datas, each one pitch below the last, sizing range from the
    /// partsCount left by AllBuild; every user must already be in sortWark, since the dictionary
    /// indexer throws on a missing key.
    /// </summary>
    public void ResetBuild(List<userFriendData> datas) {
        // パーツ生成
        if (selectCollider != null) {
            // パーツの高さ
            float itemHeight = selectCollider.height + verticalMargin; // +垂直マージン
            // 配置範囲
            float range = partsCount * itemHeight + verticalBorder * 2;

            // 配置位置Ｙ
            float locationY = range / 2 - verticalBorder - itemHeight / 2;

            int no = 0;
            foreach (userFriendData user in datas) {
                GameObject part = GetOnePart(sortWark[user.UserId]);
                Debug.Log("part.name:" + part.name);
                part.transform.localPosition = new Vector3(0, locationY, -5);
                part.transform.localScale = Vector3.one;
                GUIListPartsFriendBase partsListGui = part.GetComponent<GUIListPartsFriendBase>();

                locationY -= itemHeight;
                ++no;
            }
        }
    }

    public void AllBuild(List<userFriendData> datas) {
        // Clearing the map together with InitBuid keeps the sortWark indices matching the freshly
        // built parts.
        sortWark.Clear();
        InitBuid();
        partsCount = datas.Count;

        // パーツ生成
        if (selectCollider != null) {
            // パーツの高さ
            float itemHeight = selectCollider.height + verticalMargin; // +垂直マージン
            // 配置範囲
            float range = partsCount * itemHeight + verticalBorder * 2;

            // 配置位置Ｙ
            float locationY = range / 2 - verticalBorder - itemHeight / 2;

            int no = 0;
            foreach (userFriendData user in datas) {
                // A repeated user ID is only logged and skipped; no and locationY advance only for
                // built parts, so the built parts stay in consecutive slots.
                if (sortWark.ContainsKey(user.UserId)) {
                    Debug.Log("--[FriendSearchResult] DUPLICATE DATA EXISTS!!!!!!!!!");
                }
                else {
                    GameObject part = AddBuidPart(false);
                    part.name = user.UserName + " (" + no.ToString() + ")";
                    part.transform.localPosition = new Vector3(0, locationY, -5);
                    // no is the part's build index, which ResetBuild later passes to GetOnePart.
                    sortWark.Add(user.UserId, no);

                    GUIListPartsFriendBase partsListGui = part.GetComponent<GUIListPartsFriendBase>();
                    if (partsListGui != null) {
                        partsListGui.friendStatus = user;
                    }

                    locationY -= itemHeight;
                    ++no;
                }
            }

            this.height = range;
            this.listViewRect = this.boundingRect;
            // Limits come from the list's bottom edge relative to parent's view: maxLocate exceeds
            // minLocate by the amount of range that overflows the view height, and is floored at
            // minLocate when everything fits.
            this.minLocate = this.listViewRect.yMin - this.parent.listViewRect.yMin;
            this.maxLocate = this.minLocate + range - this.parent.listViewRect.height;
            if (this.maxLocate < this.minLocate) {
                this.maxLocate = this.minLocate;
            }
            // initLocation forces selectLoc back to the top limit once; otherwise selectLoc is
            // only clamped into minLocate to maxLocate.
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
    /// Recomputes the same limits from the stored height, so it depends on a prior AllBuild.
    /// </summary>
    private void InitMinMaxLocation() {
        this.listViewRect = this.boundingRect;
        this.minLocate = this.listViewRect.yMin - this.parent.listViewRect.yMin;
        this.maxLocate = this.minLocate + height - this.parent.listViewRect.height;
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
    /// Index is the truncated sum of the distance below the list top and half a pitch, divided by
    /// the pitch (selectCollider.height + verticalMargin); with pitch 80, no border and 2 parts
    /// (range 160), a point at the panel centre gives (0 + 80 + 40) / 80 = 1.5, so 1.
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
    /// Maps the index back to an offset from the panel centre, range/2 - (index * pitch + border),
    /// and returns it in world space 2 units lower on z.
    /// </summary>
    public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos) {
        int insertLocation = GetInsertLoactionOfScreenPoint(pos);

        float locationY = (selectCollider.height + verticalMargin) * insertLocation + verticalBorder;
        float range = partsCount * (selectCollider.height + verticalMargin) + this.verticalBorder * 2;
        float y = range / 2f - locationY;

        Vector3 point = new Vector3(this.transform.position.x, this.transform.position.y + y, this.transform.position.z - 2);
        return point;
    }
}
