/*
 * A gacha entry in a scrolling list that treats a short touch as a tap. Assigning GData stores the
 * entry and redraws. The touch handlers record where a touch began; on release the base class
 * handles the end first. Then, if the finger moved under 20 units and the UIGachaMain GUI is
 * loaded, the entry is passed to GUIGachaMain.EggClicked, so drags that scroll the list do not
 * select anything.
 */
using UnityEngine;

public class GUIListPartsPVPMenu : GUIListPartROT
{
    #region 変数

    private GachaList _GData;

    private Vector2 nowPostion;
    private Vector2 beganPostion;

    #endregion

    #region プロパティ

    /// <summary>
    /// ガチャ情報
    /// </summary>
    public GachaList GData
    {
        get { return _GData; }
        set
        {
            _GData = value;
            ShowGUI();
        }
    }

    #endregion

    #region GUIパーツ継承

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void InitChild(Transform tran)
    {
        base.InitChild(tran);

        if(tran.name==string.Empty)
        {

        }
        
    }
	
    public override void ShowGUI()
    {
        base.ShowGUI();
    }

    public override void OnTouchBegan(Touch touch, Vector2 pos)
    {
        if (!activeCollider)
        {
            return;
        }
        nowPostion = pos;
        beganPostion = pos;

        base.OnTouchBegan(touch, pos);
    }

    public override void OnTouchMoved(Touch touch, Vector2 pos)
    {
        if (!activeCollider)
        {
            return;
        }
        nowPostion = pos;

        base.OnTouchMoved(touch, pos);
    }

    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        if (!activeCollider)
        {
            return;
        }
        nowPostion = pos;

        base.OnTouchEnded(touch, pos, flag);    

        Vector2 distancePos = beganPostion - pos;
        float magnitude = distancePos.magnitude;

        // Example: began at (100,100) and ended at (112,116) gives a distance of exactly 20, which
        // is not a tap; ending at (110,110) gives about 14.1, which is.
        if (magnitude<20)
        {
            if (GUIManager.IsLoadedGUI("UIGachaMain"))
            {
                GUIGachaMain.EggClicked(GData);
            }
        }
    }

    protected override void Update()
    {
        base.Update();
    }
	
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
    #endregion
}
