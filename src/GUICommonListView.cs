/*
 * Finds the border and background children of this screen and, in Awake, works out the vertical
 * band left for a list between the top and bottom borders, storing it in listViewRect. The
 * background plane's bounding rect gives the default band, and each border's box collider narrows
 * it. A border with no matching child falls back to the shared border from GUIFaceIndicator or
 * GUIFace. ShowGUI shows the GUISelectPanel on listViewObject before the base screen.
 */
using UnityEngine;
public class GUICommonListView : GUICommon {
	private GameObject borderBottom;
	private GameObject borderTop;
	private GameObject bG;
	public Rect listViewRect;
	public GameObject listViewObject;
	protected override void Awake() {
		base.Awake();
		foreach(Transform tran in transform) {
			if(tran.name == "BorderBottom") {
				borderBottom = tran.gameObject;
				//ボーダーの位置補正設定
				UIFooter uif = borderBottom.GetComponent<UIFooter>();
				if(null != uif) {
					uif.SetPosition();
				}
			}else if(tran.name == "BorderTop") {
				borderTop = tran.gameObject;
				//ボーダーの位置補正設定
				UIHeader uih = borderTop.GetComponent<UIHeader>();
				if(null != uih) {
					uih.SetPosition();
				}
			}else if(tran.name.EndsWith("BG")) {
				bG = tran.gameObject;
			} else {
				continue;
			}
		}
		
		// Only direct children are searched, so the shared borders are used only when no child had
		// the exact name.
		if(null == borderTop) { borderTop = GUIFaceIndicator.GetBorderTop; }
		if(null == borderBottom) { borderBottom = GUIFace.GetBorderBottom; }
		Rect r = new Rect(0,0,0,0);
		float top = 0;
		float bottom = 0;
		if(null != bG) {
			exPlane plane = bG.GetComponent<exPlane>();
			if(null != plane) {
				r = plane.boundingRect;
				// Without borders the band is the plane's full height centred on zero; for
				// example, a height of 400 gives top -200 and bottom 200.
				top = -r.height / 2;
				bottom =  r.height / 2;
				Debug.Log("top bottom" + top + " " + bottom);
			}
		}
		if(null != borderBottom) {
			BoxCollider  c = borderBottom.collider as BoxCollider;
			if(null != c) {
				float size = c.extents.y;
				// The world y is negated and the collider half-height subtracted, so a border at y
				// -300 with extents.y 20 gives bottom 280.
				bottom = -borderBottom.transform.position.y - size;
				Debug.Log("bottom" + bottom);
			}
		}
		if(null != borderTop) {
			BoxCollider  c = borderTop.collider as BoxCollider;
			if(null != c) {
				float size = c.extents.y;
				top = -borderTop.transform.position.y + size;
				Debug.Log("top" + top);
			}
		}
		// Height is bottom minus top. The x and width still come from the background rect, which
		// stays zero-sized if no exPlane was found.
		listViewRect = new Rect(r.xMin, top, r.width, bottom-top);
		Debug.Log("finish  " + top + " " + bottom );
	}
	public override void ShowGUI() {
		if(null != listViewObject) {
			GUISelectPanel sp = listViewObject.GetComponent<GUISelectPanel>();
			if(null != sp) {
				sp.ShowGUI();
			}
		}
		base.ShowGUI();
	}
}
