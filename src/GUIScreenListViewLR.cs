/*
 * Fits a horizontal list view between a left and a right border at any screen resolution. Awake
 * finds the BorderLeft and BorderRight children by exact name and a background by the "BG" suffix.
 * It first sets the plate's left and right edges from the background width, then replaces them
 * using the border colliders. It stores the result in listViewRect with the axes swapped, and
 * ShowGUI shows the list's select panel before the base screen.
 */
using UnityEngine;

public class GUIScreenListViewLR : GUIScreen
{
	#region --- new for dynamic resolution changing
	private GameObject borderLeft;
	private GameObject borderRight;
	#endregion /--- new for dynamic resolution changing

	private GameObject selectPanel;
	
	private GameObject bG;
	public Rect listViewRect = new Rect();
	
	public GameObject listViewObject;

	#region --- new for dynamic resolution changing
	protected override void Awake()
	{
		base.Awake();
		
		foreach (Transform tran in transform)
		{
			if (tran.name == "BorderLeft")
			{
				borderLeft = tran.gameObject;
			}
			else if (tran.name == "BorderRight")
			{
				borderRight = tran.gameObject;
			}
            else if (tran.name.EndsWith("BG"))
			{
				bG = tran.gameObject;
			}
		}

		// 動的計算のため
		Rect bgRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		float plateLeft = 0.0f;
		float plateRight = 0.0f;
		if (bG != null)
		{
			exPlane bGPlane = bG.GetComponent<exPlane>();
			if (bGPlane != null)
			{
				// 板の位置確認
				bgRect = bGPlane.boundingRect;

				plateLeft = - bgRect.width / 2.0f;
				plateRight = bgRect.width / 2.0f;
			}
		}

		if (borderLeft != null)
		{
			BoxCollider collider = borderLeft.collider as BoxCollider;
			if (collider != null)
			{
				float leftExtents = collider.extents.x;
				
				// Both edges use the border positions negated and therefore mirrored. Example:
				// BorderLeft at x -500 with extents 20 gives plateRight 480, and BorderRight at
				// 500 gives plateLeft -480.
				plateRight = -borderLeft.transform.position.x - leftExtents;
			}
		}
		
		if (borderRight != null)
		{
			BoxCollider collider = borderRight.collider as BoxCollider;
			if (collider != null)
			{
				float rightExtents = collider.extents.x;
				
				plateLeft = - borderRight.transform.position.x + rightExtents;
			}
		}

		// Axes are swapped: x holds yMin, y holds plateLeft, width holds the background height,
		// and height holds the horizontal span, 960 in the example above.
		listViewRect = new Rect(bgRect.yMin, plateLeft, bgRect.height, plateRight - plateLeft);
	}
	#endregion /--- new for dynamic resolution changing
	
	public override void ShowGUI ()
	{	
		if(listViewObject != null){
			GUISelectPanelLR selectObj = listViewObject.GetComponent<GUISelectPanelLR>();
			
			if(selectObj != null){
				selectObj.ShowGUI();
			}
		}

		base.ShowGUI ();
	}
}
