/*
 * Fits a vertical list view between the shared top and bottom face bars at any screen resolution.
 * Awake finds border and background children by name suffix. It takes the plate's top and bottom
 * edges from the background height, then from the face bars' colliders, moves the top and bottom
 * borders and the frame to those edges, and sets draw clips. It then stores the free area in
 * listViewRect. Update rewrites the owned, sell-total and cost counters every frame from
 * MonsterManager. ShowGUI shows the list's select panel before the base screen.
 */
using UnityEngine;

public class GUIScreenListView : GUIScreen
{
    // now
    protected GameObject borderBottom;
    protected GameObject borderTop;
    protected GameObject borderBorder;

    // old
    private GameObject selectPanel;
	private GameObject faceTop;
	private GameObject faceBottom;
	
	private GameStringsFont OWN_NUM;
	private GameStringsFont SELL_NUM;
	private GameStringsFont COST_NUM;
	private GameObject bG;
	public Rect listViewRect = new Rect();
	
	public GameObject listViewObject;

    #region --- new for dynamic resolution changing

    /// <summary>
    /// Walks the whole subtree, children first. The last object with a matching name wins.
    /// </summary>
    void SearchString( Transform tran  )
    {
        foreach( Transform child in tran )
        {
            SearchString( child );
        }

        if (tran.name == "OWN_NUM")
        {
            OWN_NUM = tran.GetComponent<GameStringsFont>();
        }
        else if (tran.name == "SELL_NUM")
        {
            SELL_NUM = tran.GetComponent<GameStringsFont>();
        }
        else if (tran.name == "COST_NUM")
        {
            COST_NUM = tran.GetComponent<GameStringsFont>();
        }
    }


    protected override void Awake()
    {
        base.Awake();

        foreach (Transform tran in transform)
        {
            // Only direct children are checked. The first matching suffix in this order wins, so a
            // name ending in "Bottom" is never taken as a border top.
            if (tran.name.EndsWith("Bottom"))
            {
                borderBottom = tran.gameObject;
            }
            else if (tran.name.EndsWith("Top"))
            {
                borderTop = tran.gameObject;
            }
            else if (tran.name.EndsWith("Border"))
            {
                borderBorder = tran.gameObject;
            }
            else if (tran.name.EndsWith("BG"))
            {
                bG = tran.gameObject;
            }
        }

        // The counter labels are only searched for when a frame border exists.
        if (borderBorder != null)
        {
            SearchString(transform);
        }

        
        // new
        faceTop = GUIFaceIndicator.GetBorderTop;
        faceBottom = GUIFace.GetBorderBottom;

        Rect bgRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
        float plateTop = 0.0f;
        float plateBottom = 0.0f;
        if (bG != null)
        {
            exPlane bGPlane = bG.GetComponent<exPlane>();
            if (bGPlane != null)
            {
                // new
                bgRect = bGPlane.boundingRect;

                // These defaults come from the background height. For a height of 800 they give
                // plateTop -400 and plateBottom 400, and they are replaced wherever a face bar is
                // found.
                plateTop = -bgRect.height / 2.0f;
                plateBottom = bgRect.height / 2.0f;
            }
        }

        if (faceBottom != null)
        {
            BoxCollider faceCollider = faceBottom.collider as BoxCollider;
            if (faceCollider != null)
            {
                // Uses the upper edge of the bottom face bar: its centre y plus half its collider
                // height.
                plateBottom = faceBottom.transform.position.y + faceCollider.size.y / 2.0f;
            }

            if (borderBottom != null)
            {
                BoxCollider collider = borderBottom.collider as BoxCollider;
                if (collider != null)
                {
                    float lowExtents = collider.size.y / 2.0f;
                    float lowBottom = borderBottom.transform.position.y + lowExtents;

                    // Shifts the bottom border so that its upper edge meets plateBottom. Example:
                    // border centre -450 with height 40 gives an edge of -430, and with
                    // plateBottom -400 it moves up 30.
                    float lowDelta = plateBottom - lowBottom;
                    Util.SetLocalY(borderBottom.transform, borderBottom.transform.localPosition.y + lowDelta);

                    GUIFace.SetDrawClip(plateBottom, 948.0f, 50.0f);
                    // Cleared whenever this screen sets a draw clip itself.
                    hideClipOnAwake = false;
                }
            }
        }

        if (faceTop != null)
        {
            BoxCollider collider = faceTop.collider as BoxCollider;
            if (collider != null)
            {
                float topExtents = collider.size.y / 2.0f;
                // Uses the lower edge of the top face bar: its centre y minus half its collider
                // height.
                plateTop = faceTop.transform.position.y - topExtents;
            }

            if (borderTop != null)
            {
                BoxCollider faceCollider = borderTop.collider as BoxCollider;
                if (faceCollider != null)
                {
                    float topExtents = faceCollider.size.y / 2.0f;
                    float topCenter = borderTop.transform.position.y - topExtents;
                    float topDelta = plateTop - topCenter;

                    Util.SetLocalY(borderTop.transform, borderTop.transform.localPosition.y + topDelta);
                    if (borderBorder != null)
                    {
                        // The frame moves by the same amount as the top border, so the two stay
                        // aligned.
                        Util.SetLocalY(borderBorder.transform, borderBorder.transform.localPosition.y + topDelta);
                    }

                    GUIFaceIndicator.SetDrawClip(plateTop, 948.0f, 50.0f);
                    hideClipOnAwake = false;
                }
            }
        }

        // リストビューのリジョンを用意する
        listViewRect = new Rect(bgRect.xMin, -plateTop, bgRect.width, -plateBottom + plateTop);


        // 枠線を調整する
        if (borderBorder != null)
        {
            exSpriteBorder spriteBorder = borderBorder.GetComponent<exSpriteBorder>();
            if (spriteBorder != null)
            {

                float oldHeight = spriteBorder.height;
                // The frame grows by the plate height and is lowered by half of that. Its child
                // backgrounds whose names end in "BG" are then given the same height.
                spriteBorder.height = oldHeight + plateTop - plateBottom;
                
                Util.SetLocalY(borderBorder.transform, borderBorder.transform.localPosition.y - (-plateBottom + plateTop) / 2.0f);

                foreach (Transform child in borderBorder.transform )
                {
                    exSpriteBorder sb = child.GetComponent<exSpriteBorder>();
                    if (sb != null && child.name.EndsWith("BG"))
                    {
                        sb.height = spriteBorder.height;
                    }
                }
            }
        }
    }
    #endregion /--- new for dynamic resolution changing
	
	public override void ShowGUI ()
	{	
		if(listViewObject != null){
			GUISelectPanel selectObj = listViewObject.GetComponent<GUISelectPanel>();
			
			if(selectObj != null){
				selectObj.ShowGUI();
			}
		}

		base.ShowGUI ();
	}
	
	void Update()
	{
		if ( OWN_NUM != null )
		{
			// Counts every monster against the maximum the player may own, for example "35/100".
			OWN_NUM.text =  MonsterManager.GetMonsterList(MonsterSelectBehaviour.All).Count + "/" + MonsterManager.MonsterNumMax;
		}
		if(SELL_NUM != null)
		{
			int num = 0;
			// Adds the price of each monster whose numberSelect is above zero, giving the total
			// sell value.
			foreach(MonsterData data in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All)){
				if(data.numberSelect > 0){
					num += data.price;
				}
			}
			SELL_NUM.text = num.ToString() + "G";
		}
		
		if(COST_NUM != null)
		{
			int num = 0;
			foreach(MonsterData data in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All)){
				// Adds the master-data cost of every owned monster, selected or not.
				num += MonsterManager.GetMonsterParamByMID(data.monsterId).cost;
			}
			COST_NUM.text = num + "/" + MonsterManager.MonsterCostMax;
		}
	}
}
