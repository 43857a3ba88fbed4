/*
 * Works out listViewRect, the band between the top and bottom border strips, from children found
 * in Start. Missing borders fall back to GUIFaceIndicator and GUIFace. ShowGUI passes the call to
 * the GUIListView on listViewObject before running its own base version.
 */
using System;
using UnityEngine;

public class GUIListViewScreen : GUIScreen
{
    /// 下の枠
    GameObject borderBottom = null;
    /// 上の枠
    GameObject borderTop = null;
    /// 選択パネル
    GameObject selectPanel;
    /// 背景
    GameObject bG = null;
    
    ///	リストビューの範囲
    public Rect listViewRect = new Rect();

    /// リストビューの本体
    public GameObject listViewObject;

    protected override void Start()
    {
        base.Start();
        // Later children with a matching name replace earlier ones, and the BG suffix is tested
        // only on children that are neither border.
        foreach (Transform tm in transform) {
            // 下枠
            if (tm.name == "BorderBottom") {
                borderBottom = tm.gameObject;
            } else
            // 上枠
            if (tm.name == "BorderTop") {
                borderTop = tm.gameObject;
            } else
            // 背景
            if (tm.name.EndsWith("BG")) {
                bG = tm.gameObject;
            }
        }
        if (borderTop == null) {
            borderTop = GUIFaceIndicator.GetBorderTop;
        }
        if (borderBottom == null) {
            borderBottom = GUIFace.GetBorderBottom;
        }

        Rect bgRect = new Rect(0, 0, 0, 0);
        float ribT = 0;
        float ribB = 0;
        
        // 背景矩形取得
        if (bG != null) {
            exPlane bgPlane = bG.GetComponent<exPlane>();
            if (bgPlane != null) {
                bgRect = bgPlane.boundingRect;
                // Without borders the band is the background's height centered on zero; any border
                // with an exPlane overwrites its edge.
                ribT = -bgRect.height / 2 ;
                ribB = bgRect.height / 2 ;
            }
        }
        
        // 下枠の矩形取得
        if (borderBottom != null) {
            exPlane rib = borderBottom.GetComponent<exPlane>();
            if (rib != null) {
                Rect r = rib.boundingRect;
                // Y is negated so the top is smaller than the bottom: a 40-high top strip at y 400
                // gives -380, a bottom one at -400 gives 380, and the height is 760.
                ribB = -borderBottom.transform.position.y - r.height / 2;
            }
        }
            
        // 上枠の矩形取得
        if (borderTop != null) {
            exPlane rib = borderTop.GetComponent<exPlane>();
            if (rib != null) {
                Rect r = rib.boundingRect;
                ribT = -borderTop.transform.position.y + r.height / 2;
            }
        }

        // リストビューの矩形作成
        listViewRect = new Rect(bgRect.xMin, ribT, bgRect.width, (ribB - ribT));
    }

    ///-----------------------------------------------------------------
    /// <summary>
    /// GUI表示
    /// </summary>
    ///-----------------------------------------------------------------
    public override void ShowGUI() {
        if (listViewObject != null) {
            GUIListView lv = listViewObject.GetComponent<GUIListView>();
            if (lv != null) {
                lv.ShowGUI();
            }
        }
        base.ShowGUI();
    }
    
}
