/*
 * Shows one gacha result part in a vertical list panel with its scroll bar and collider turned
 * off. AllBuild clears old parts, builds the part at the centre, shows it and sets the scroll
 * limits against parent2's view. ResetBuild repositions and reshows the existing part. The
 * GetInsertLoaction methods map screen points to a slot and its position with the same pitch.
 */
using UnityEngine;

public class GUISelectPanelGachaResult : GUISelectPanelParts {
    public bool initLocation {
        get;
        set;
    }

    public GUISelectPanelGachaResult() {
    }

    protected override void Awake() {
        // Runs before base.Awake, so by then scrollBar and scrollBarBG are already null and
        // activeCollider is false.
        InitScrollBar();
        base.Awake();
    }

    public void ResetBuild(ProfileData data) {
        Debug.Log("ResetBuild");
        // Fixed at one part whatever data holds.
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
            // Puts part 0 at the single slot's y, which is 0 with one slot, resets its scale and
            // shows it again.
            for (int idx = 0; idx < partsCount; ++idx) {
                GameObject part = GetOnePart(idx);
                part.transform.localPosition = new Vector3(0, locationY, -1);
                part.transform.localScale = Vector3.one;
                GUIListPartsGachaResult partsListGui = part.GetComponent<GUIListPartsGachaResult>();
                if (partsListGui != null) {
                    partsListGui.ShowGUI();
                }

                locationY -= itemHeight;
                ++no;
            }
        }
    }

    /// <summary>
    /// Rebuilds from scratch with one part; the slot height is size.y of the BoxCollider on
    /// selectCollider's object plus verticalMargin, whereas ResetBuild and the GetInsertLoaction
    /// methods read selectCollider.height.
    /// </summary>
    public void AllBuild(ProfileData data, bool bIsOther = false) {
        InitBuid();
        partsCount = 1;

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
            for (int idx = 0; idx < partsCount; ++idx) {
                GameObject part = AddBuidPart(false);
                part.name = "ListPart (" + no.ToString() + ")";
                part.transform.localPosition = new Vector3(0, locationY, -1);
                GUIListPartsGachaResult partsListGui = part.GetComponent<GUIListPartsGachaResult>();
                if (partsListGui != null) {
                    partsListGui.ShowGUI();
                }

                locationY -= itemHeight;
                ++no;
            }

            this.height = range;
            this.listViewRect = this.boundingRect;
            // minLocate is the list's bottom edge measured from parent2's view; maxLocate adds the
            // overflow of range beyond that view's height, and is floored at minLocate when the
            // slot fits.
            this.minLocate = this.listViewRect.yMin - this.parent2.listViewRect.yMin;
            this.maxLocate = this.minLocate + range - this.parent2.listViewRect.height;
            if (this.maxLocate < this.minLocate) {
                this.maxLocate = this.minLocate;
            }
            // initLocation snaps selectLoc to minLocate once; otherwise selectLoc is only clamped
            // into the limits.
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
    /// Hides both scroll bar objects, then clears the fields so this panel holds no reference to
    /// them, and turns activeCollider off.
    /// </summary>
    private void InitScrollBar() {
        if (scrollBar != null) {
            scrollBar.SetActive(false);
            scrollBar = null;
        }

        if (scrollBarBG != null) {
            scrollBarBG.SetActive(false);
            scrollBarBG = null;
        }

        activeCollider = false;
    }

    /// <summary>
    /// Same limits from the stored height against parent2; needs AllBuild first.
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
    /// With one slot, range/2 = pitch/2 + border, so a point at the panel centre gives (pitch +
    /// border) / pitch truncated: index 1 when border is under one pitch.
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
    /// Maps the index back to world space: y offset range/2 - (index * pitch + border) from the
    /// centre, z 2 units lower.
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
