/*
 * Fits the web view to this object's BoxCollider: after base setup, the collider bounds are
 * projected through cameraObject's camera, or the main camera, and the screen rectangle becomes
 * the view rect.
 */
using UnityEngine;

public class WebViewPanel : WebViewBase
{
    public GameObject cameraObject;

    protected override void Start()
    {
        Camera cameraComp = null;

        // 基底クラスのStart呼んでね.... 地味にハマる..
        base.Start();

        if (cameraObject != null)
        {
            cameraComp = cameraObject.camera;
        }
        else
        {
            cameraComp = Camera.mainCamera;
        }

        var coll = this.collider as BoxCollider;
        if (cameraComp != null)
        {
            // Opposite corners are projected and min/max taken per axis, so the rectangle is
            // correct whichever corner lands higher on screen.
            var p1 = cameraComp.WorldToScreenPoint(coll.bounds.center + coll.bounds.extents);
            var p2 = cameraComp.WorldToScreenPoint(coll.bounds.center - coll.bounds.extents);
            var p1_2d = new Vector2(System.Math.Min(p1.x, p2.x), System.Math.Min(p1.y, p2.y));
            var p2_2d = new Vector2(System.Math.Max(p1.x, p2.x), System.Math.Max(p1.y, p2.y));

            // Screen points count y from the bottom, so the top edge becomes a distance from the
            // screen top; e.g. screen height 960 and top edge 700 give 260.
            webViewObject.SetRect((int)p1_2d.x, Screen.height - (int)p2_2d.y, (int)(p2_2d.x - p1_2d.x), (int)(p2_2d.y - p1_2d.y));
        }
    }
}
