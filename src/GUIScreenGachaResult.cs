/*
 * Displays gacha results between two clip objects created in Awake. When shown, it places the
 * clips relative to GUIMain.VerticalSpaceSize and loads the result view if the new result GUI is
 * loaded. A repeated show replaces the earlier view.
 */
using UnityEngine;


public class GUIScreenGachaResult : GUIScreenMultiView
{
    //--------------------------------------------------------------

    public static GUIScreenGachaResult instance;

    GameObject goUPClip;
    DrawClip csUPClip;

    GameObject goDWClip;
    DrawClip csDWClip;

    public GUIViewGachaResult pViewComment;


    //--------------------------------------------------------------

    protected override void Awake()
    {
        instance = this;        
        base.Awake();

        //視界生成
        goUPClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
        csUPClip = goUPClip.GetComponent<DrawClip>();

        //視界生成
        goDWClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
        csDWClip = goDWClip.GetComponent<DrawClip>();


    }
    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }



    //--------------------------------------------------------------
    private System.Collections.Generic.List<GameObject> partTabs = new System.Collections.Generic.List<GameObject>();
    private void ActionTab(GameObject go)
    {
    }

    private void SetCommonUI()
    {
        GameObject rrobjLST = null;

        if (GUIManager.IsLoadedGUI("UIGachaResult_New") == true)
        {
            Debug.Log("UIComment Created!!");

            // Destroys any earlier view first, so repeated shows leave a single result view.
            if (pViewComment != null) Destroy(pViewComment.gameObject);
            rrobjLST = GUIManager.LoadCommonGUI("GachaResult/ViewGachaResult_New", this.gameObject);
            pViewComment = rrobjLST.GetComponent<GUIViewGachaResult>();

        }

    }
    //--------------------------------------------------------------
    public override void ShowGUI()
    {
        base.ShowGUI();
        // Both clips add VerticalSpaceSize to their base values, 375.7 for the top clip and -442.9
        // for the bottom.
        csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, 375.7f+GUIMain.VerticalSpaceSize, -4f, 20f);
        csDWClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, -442.9f+GUIMain.VerticalSpaceSize, -4f, 20f);


        // Doubles the top clip's height on y.
        Vector3 orgscale = new Vector3(1f, 2f, 1f);
        csUPClip.transform.localScale = orgscale;
        
        //DW座標移動--移動量の合計をずらす
        csDWClip.transform.localPosition = new Vector3(csDWClip.transform.localPosition.x, csDWClip.transform.localPosition.y-GUIMain.VerticalSpaceSize, csDWClip.transform.localPosition.z);
        
        //ほんとはBG引っ張る感じじゃなく、端に寄らせる
        csDWClip.transform.localPosition = new Vector3(csDWClip.transform.localPosition.x, csDWClip.transform.localPosition.y-GUIMain.VerticalSpaceSize, csDWClip.transform.localPosition.z);

        SetCommonUI();
       
    }


    public override void HideGUI()
    {
        base.HideGUI();
    }
}
