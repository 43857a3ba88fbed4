/*
 * Shows users found by a shake search as a vertical list of parts, with two build modes.
 * ResetBuild rebuilds all parts from a fixed starting height, sizes the list as six slots whatever
 * the input count, and turns off each part's collider and select sound. AllBuild sizes and centres
 * the list to the actual count, like the other select panels. Both fill sortWark with each user's
 * build index, then derive the scroll limits and clamp selectLoc. The GetInsertLoaction methods
 * map screen points to slots with the same pitch.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUISelectPanelFriendSearchShakeResult : GUISelectPanelParts {
    // key : userID
    // value : liner idx
    private Dictionary<int, int> sortWark = new Dictionary<int, int>();

    public bool initLocation {
        get;
        set;
    }

    public GUISelectPanelFriendSearchShakeResult() {
    }

    protected override void Awake() {
        base.Awake();
    }

    /// <summary>
    /// A full rebuild rather than a reposition: sortWark and the parts are cleared first.
    /// </summary>
    public void ResetBuild(List<userFriendData> datas) {
        sortWark.Clear();
        InitBuid();
        // partsCount is fixed here, so range, height and the scroll limits describe six slots even
        // when datas holds more or fewer users, and the GetInsertLoaction methods use this count
        // too.
        partsCount = 6;

        // パーツ生成
        if (selectCollider != null) {
            // パーツの高さ
            float itemHeight = selectCollider.height + verticalMargin; // +垂直マージン
            // 配置範囲
            float range = partsCount * itemHeight + verticalBorder * 2;

            // 配置位置Ｙ
            float locationY = 160;

            // The first part sits at the fixed local y set above instead of the centred start used
            // by AllBuild, and each later part one pitch lower.
            int no = 0;
            foreach (userFriendData user in datas) {
                GameObject part = AddBuidPart(false);
                part.name = user.UserName + " (" + no.ToString() + ")";
                part.transform.localPosition = new Vector3(0, locationY, -5);
                sortWark.Add(user.UserId, no);
                GUIListPartsFriendBase partsListGui = part.GetComponent<GUIListPartsFriendBase>();
                if (partsListGui != null) {
                    partsListGui.friendStatus = user;
                    // Parts built this way do not respond to touch and do not play the select
                    // sound.
                    partsListGui.activeCollider = false;
                    partsListGui.playSelectSE = false;
                }
                locationY -= itemHeight;
                ++no;
            }
            // height is the six-slot range, not the height of the parts actually placed.
            this.height = range;
            this.listViewRect = this.boundingRect;
            this.minLocate = this.listViewRect.yMin - this.parent.listViewRect.yMin;
            this.maxLocate = this.minLocate + range - this.parent.listViewRect.height;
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
    }

    /// <summary>
    /// Builds one part per user at centred slots: with pitch 100, border 10 and 2 users, range is
    /// 220 and the parts sit at y 50 and -50.
    /// </summary>
    public void AllBuild(List<userFriendData> datas) {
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
                GameObject part = AddBuidPart(false);
                part.name = user.UserName + " (" + no.ToString() + ")";
                part.transform.localPosition = new Vector3(0, locationY, -5);
                sortWark.Add(user.UserId, no);
                GUIListPartsFriendBase partsListGui = part.GetComponent<GUIListPartsFriendBase>();
                if (partsListGui != null) {
                    partsListGui.friendStatus = user;
                }
                locationY -= itemHeight;
                ++no;
            }

            this.height = range;
            this.listViewRect = this.boundingRect;
            // maxLocate extends minLocate by the overflow of range beyond parent's view height;
            // the floor at minLocate below removes scrolling when the list fits.
            this.minLocate = this.listViewRect.yMin - this.parent.listViewRect.yMin;
            this.maxLocate = this.minLocate + range - this.parent.listViewRect.height;
            if (this.maxLocate < this.minLocate) {
                this.maxLocate = this.minLocate;
            }
            // initLocation resets selectLoc to the top limit once; the next check caps it at
            // maxLocate.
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
    /// Same limit calculation using the stored height, so it follows whichever build last set
    /// height.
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
    /// Divides the offset below the list top plus half a pitch by the pitch; the cast truncates
    /// toward zero, so points up to one and a half pitches above the top still give index 0.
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
    /// Returns the world position index * pitch + border below the list top, on the panel's x and 2
    /// units lower on z.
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
