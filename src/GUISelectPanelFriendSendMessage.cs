/*
 * Hosts a single message-input part in a one-slot vertical list, either reusing a given GameObject
 * or adding a new part. The part is then centred and its GUI shown, and the scroll limits are set
 * against parent's view. The GetInsertLoaction methods map a screen point to a slot index and
 * position with the same pitch.
 */
using UnityEngine;

public class GUISelectPanelFriendSendMessage : GUISelectPanelParts {
    public bool initLocation {
        get;
        set;
    }

    public GUISelectPanelFriendSendMessage() {
    }

    protected override void Awake() {
        base.Awake();
    }

    /// <summary>
    /// No InitBuid here, so existing parts stay; a non-null go is renamed and repositioned as the
    /// part instead of a new part being added.
    /// </summary>
    public void AllBuild(GameObject go) {
        partsCount = 1;

        // パーツ生成
        if (selectCollider != null) {
            // パーツの高さ
            float itemHeight = selectCollider.height + verticalMargin; // +垂直マージン
            // 配置範囲
            float range = partsCount * itemHeight + verticalBorder * 2;

            // 配置位置Ｙ
            float locationY = range / 2 - verticalBorder - itemHeight / 2;

            int no = 0;

            GameObject part;
            if (null == go) {
                part = AddBuidPart(false);
            }
            else {
                part = go;
            }
            part.name = "inputMessagePart";

            no++;

            // With one slot, range is pitch + 2 * border and the start y is range/2 - border -
            // pitch/2 = 0, so the part sits at the panel's centre.
            part.transform.localPosition = new Vector3(0, locationY, -5);
            // The part must carry GUIListPartsFriendSendMessage, as ShowGUI is called without a
            // null check.
            GUIListPartsFriendSendMessage partsListGui = part.GetComponent<GUIListPartsFriendSendMessage>();
            partsListGui.ShowGUI();

            locationY -= itemHeight;

            this.height = range;
            this.listViewRect = this.boundingRect;
            this.minLocate = this.listViewRect.yMin - this.parent.listViewRect.yMin;
            // When one slot is shorter than parent's view height, maxLocate would fall below
            // minLocate and is raised to it, leaving no scroll.
            this.maxLocate = this.minLocate + range - this.parent.listViewRect.height;
            if (this.maxLocate < this.minLocate) {
                this.maxLocate = this.minLocate;
            }
            // initLocation resets selectLoc to minLocate once; selectLoc is then capped at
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
    /// Same limits from the stored height; needs AllBuild to have set height.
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
    /// With partsCount 1 a point at the panel centre gives (pitch/2 + border + pitch/2) / pitch
    /// after truncation, so index 1 when border is under one pitch.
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
    /// Converts the index back to a world point on the panel's x, offset in y from its centre and 2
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
