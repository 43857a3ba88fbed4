/*
 * Makes a list item that handles touches itself when panelEnable is set and forwards every touch
 * event to the GUISelectPanel on its parent. That parent is looked up only in ShowGUI, so nothing
 * is forwarded before that call. On release the tap flag is withheld unless a move event arrived
 * and the finger ended within 8 units of its start.
 */
using UnityEngine;

///-----------------------------------------------------------------
/// <summary>
/// リストビューのパーツ
/// </summary>
///-----------------------------------------------------------------
public class GUIListViewParts : GUICollider
{
    
    
    ///	タッチの反応幅
    public float border = 0;

    ///	親
    protected GUISelectPanel parent = null;
    ///	タッチしたかどうかのフラグ
    private bool touchFlag = false;
    ///	CONTROL
    private Vector2 oldPos;
    
    public GUIGuageBar guageBar;
    
    public bool panelEnable = true;

    ///-----------------------------------------------------------------
    /// <summary>
    /// 初期化
    /// </summary>
    ///-----------------------------------------------------------------
    protected override void Awake() {
        Vector3 size2 = gameObject.transform.position;

        // Keeps x and y but pushes the world z to 10000 before base initialisation.
        gameObject.transform.position = new Vector3(
            size2.x,
            size2.y,
            10000
            );
        
        base.Awake();
    }

    ///	ChildのInit
    protected override void InitChild(Transform tm)
    {
        base.InitChild(tm);
        // Only a child named exactly GuageBar sets guageBar.
        if (tm.name == "GuageBar") {
            guageBar = tm.gameObject.GetComponent<GUIGuageBar>();
        }
    }

    ///	GUI表示
    public override void ShowGUI()
    {
        parent = gameObject.transform.parent.gameObject.GetComponent<GUISelectPanel>();
    }

    /// <summary>
    /// 	タッチ開始
    /// </summary>
    public override void OnTouchBegan(Touch touch, Vector2 pos)
    {
        if (panelEnable) {
            base.OnTouchBegan(touch, pos);
        }

        if (parent != null) {
            parent.OnTouchBegan(touch, pos);
        }

        touchFlag = true;
   
        oldPos = pos;
  
    }

    /// <summary>
    /// 	タッチ移動
    /// </summary>
    public override void OnTouchMoved(Touch touch, Vector2 pos)
    {
        if (panelEnable) {
            base.OnTouchMoved(touch, pos);
        }
        if (parent != null) {
            parent.OnTouchMoved(touch, pos);
        }

        // A move clears touchFlag; OnTouchEnded treats a flag still set as a touch that never
        // moved.
        touchFlag = false;
    }

    /// <summary>
    /// 	タッチ終了
    /// </summary>
    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        // oldPos is the begin point, so this is the total displacement: ending at (6, 6) after
        // beginning at (0, 0) gives about 8.49, which is over 8, so flag becomes false.
        Vector2 vec = oldPos - pos;
        float len = vec.magnitude;

        if (len > 8 || touchFlag) {
            flag = false;
        }
        
        if (panelEnable) {
            base.OnTouchEnded(touch, pos, flag);
        }
        
        if (parent != null) {
            parent.OnTouchEnded(touch, pos, flag);
        }
    }
}
