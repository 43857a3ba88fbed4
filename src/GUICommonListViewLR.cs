/*
 * Horizontal form of the list-view screen: Awake finds left and right border children and a
 * background whose name ends in BG, and derives from them the band left for a list in
 * listViewRect. ShowGUI shows the GUISelectPanelLR on listViewObject before the base screen. No
 * shared border is looked up when a border child is absent.
 */
using UnityEngine;
public class GUICommonListViewLR : GUICommon {
	private GameObject borderLeft;
	private GameObject borderRight;
	private GameObject selectPanel;
	private GameObject bG;
	
	public Rect listViewRect;
	public GameObject listViewObject;
	protected override void Awake() {
		base.Awake();
		foreach(Transform tran in transform) {
			if(tran.name == "BorderLeft") {
				borderLeft = tran.gameObject;
			}else if(tran.name == "BorderRight") {
				borderRight = tran.gameObject;
			}else if(tran.name.EndsWith("BG")) {
				bG = tran.gameObject;
			} else {
				continue;
			}
		}
		Rect r = new Rect(0,0,0,0);
		float left = 0;
		float right = 0;
		if(null != bG) {
			exPlane plane = bG.GetComponent<exPlane>();
			if(null != plane) {
				r = plane.boundingRect;
				// Without borders the band is the plane's full width centred on zero, for example
				// -150 to 150 for a width of 300.
				left = -r.width / 2;
				right =  r.width / 2;
			}
		}
		if(null != borderLeft) {
			BoxCollider  c = borderLeft.collider as BoxCollider;
			if(null != c) {
				float size = c.extents.x;
				// The left border's negated x, less its collider half-width, sets right, and the
				// right border's sets left.
				right = -borderLeft.transform.position.x - size;
			}
		}
		if(null != borderRight) {
			BoxCollider  c = borderRight.collider as BoxCollider;
			if(null != c) {
				float size = c.extents.x;
				left = -borderRight.transform.position.x + size;
			}
		}
		// The fields are filled crosswise: x from the background's yMin, y from left, width from
		// the background height, and height from right minus left.
		listViewRect = new Rect(r.yMin, left, r.height, right-left);
	}
	public override void ShowGUI() {
		if(null != listViewObject) {
			GUISelectPanelLR sp = listViewObject.GetComponent<GUISelectPanelLR>();
			if(null != sp) {
				sp.ShowGUI();
			}
		}
		base.ShowGUI();
	}
}
