/*
 * Displays one star-reward entry in a list. Awake scans the direct children for three named roots
 * and caches each root's V_INFO and V_NUM labels. Assigning DatData then calls ShowGUI, which
 * writes the needed star count and the first asset's amount into all three label pairs and
 * activates the root that matches the status. The touch handlers record positions only while the
 * collider is active, and a release near the start point only logs.
 */
using UnityEngine;

/// <summary>
/// Star reward row. It shows one of the _LOCK, _UNLOCK or _OBTAINED child roots according to the
/// reward status.
/// </summary>
public class GUIListPartStarCollect : GUIListPart
{
    /// <summary>
    /// Backing field for DatData. ShowGUI reads it without a null check, so ShowGUI must not run
    /// before a value is assigned.
    /// </summary>
    private StarRewardListItem _Data;
    public StarRewardListItem DatData
    {
        get { return _Data; }
        set
        {
            _Data = value;
            // Setting the data redraws the row at once, so Awake must already have found the child
            // roots.
            ShowGUI();
        }
    }

    protected Vector2 nowPostion;
    /// <summary>
    /// Set on touch began and compared against the release position in OnTouchEnded to tell a tap
    /// from a drag.
    /// </summary>
    protected Vector2 beganPostion;
    /// <summary>
    /// A root stays null if no child has the matching name, and ShowGUI skips it in that case.
    /// </summary>
    private GameObject goRootLock;
    private GameObject goRootUnlock;
    private GameObject goRootObtained;

    /// <summary>
    /// The suffix does not follow child order: V_NUM comes from _UNLOCK, V_NUM2 from _LOCK and
    /// V_NUM3 from _OBTAINED, and the V_INFO fields follow the same pattern.
    /// </summary>
    private GameStringsFont V_NUM;
    private GameStringsFont V_NUM2;
    private GameStringsFont V_NUM3;

    private GameStringsFont V_INFO;
    private GameStringsFont V_INFO2;
    private GameStringsFont V_INFO3;

    protected override void Awake()
    {
        base.Awake();

        // Only direct children are visited. Each matched root must contain V_INFO and V_NUM
        // children, because GetComponent is called on the FindChild result directly.
        foreach (Transform t in this.transform)
        {
            if (t.name == "_LOCK")
            {
                goRootLock = t.gameObject;

                V_INFO2 = t.FindChild("V_INFO").GetComponent<GameStringsFont>();
                V_NUM2 = t.FindChild("V_NUM").GetComponent<GameStringsFont>();
                continue;
            }
            else if (t.name == "_UNLOCK")
            {
                goRootUnlock = t.gameObject;

                V_INFO = t.FindChild("V_INFO").GetComponent<GameStringsFont>();
                V_NUM = t.FindChild("V_NUM").GetComponent<GameStringsFont>();
                continue;
            }
            else if (t.name == "_OBTAINED")
            {
                goRootObtained = t.gameObject;

                V_INFO3 = t.FindChild("V_INFO").GetComponent<GameStringsFont>();
                V_NUM3 = t.FindChild("V_NUM").GetComponent<GameStringsFont>();
                continue;
            }
        }
    }

    /// <summary>
    /// Adds nothing beyond the base initialisation.
    /// </summary>
    protected override void InitChild(Transform tran)
    {
        base.InitChild(tran);



    }

    /// <summary>
    /// Expects DatData to be set and to hold at least one asset, because only Assets[0] is shown.
    /// </summary>
    public virtual void ShowGUI()
    {
        base.ShowGUI();

        // All three roots get the same text, whichever one will be visible, so a later status
        // change only needs the SetActive toggling.
        if (V_INFO != null)
        {
            V_INFO.text = "クエストスターを" + DatData.NeedNum + "個集めよう";
        }
        if (V_INFO2 != null)
        {
            V_INFO2.text = "クエストスターを" + DatData.NeedNum + "個集めよう";

        }
        if (V_INFO3 != null)
        {
            V_INFO3.text = "クエストスターを" + DatData.NeedNum + "個集めよう";
        }

        // Only STAR_PIECE has a display name, and any other category shows a placeholder. For
        // example, a star-piece asset with AssetNum 5 yields the name followed by 5 and the count
        // suffix.
        string rewardSTR = string.Empty;
        if (DatData.Assets[0].AssetCategoryId == AssetData.CATEGORY.STAR_PIECE)
        {
            rewardSTR = "スターピース";

        }
        else
        {
            rewardSTR = "???";
        }
        if (V_NUM != null)
        {
            V_NUM.text = rewardSTR + DatData.Assets[0].AssetNum + "個";
        }
        if (V_NUM2 != null)
        {
            V_NUM2.text = rewardSTR + DatData.Assets[0].AssetNum + "個";
        }
        if (V_NUM3 != null)
        {
            V_NUM3.text = rewardSTR + DatData.Assets[0].AssetNum + "個";
        }   

        // A status other than ENABLE, LOCKED or DONE leaves the roots as they were.
        if (DatData.Status == StarRewardListItem.STATUS.ENABLE)
        {

            if (goRootLock != null)
            {
                goRootLock.SetActive(false);
            }
            if (goRootUnlock != null)
            {
                goRootUnlock.SetActive(true);
            }
            if (goRootObtained != null)
            {
                goRootObtained.SetActive(false);
            }
        }
        else if (DatData.Status == StarRewardListItem.STATUS.LOCKED)
        {

            if (goRootLock != null)
            {
                goRootLock.SetActive(true);
            }
            if (goRootUnlock != null)
            {
                goRootUnlock.SetActive(false);
            }
            if (goRootObtained != null)
            {
                goRootObtained.SetActive(false);
            }
        }
        else if (DatData.Status == StarRewardListItem.STATUS.DONE)
        {

            if (goRootLock != null)
            {
                goRootLock.SetActive(false);
            }
            if (goRootUnlock != null)
            {
                goRootUnlock.SetActive(false);
            }
            if (goRootObtained != null)
            {
                goRootObtained.SetActive(true);
            }
        }
    }


    public override void OnTouchBegan(Touch touch, Vector2 pos)
    {

        // While the collider is inactive the touch is ignored, so the stored positions keep their
        // old values.
        if (activeCollider == false)
        {
            return;
        }

        nowPostion = pos;
        // Both positions start at the touch point, and only the release updates nowPostion again.
        beganPostion = pos;
        Debug.Log("touchStart");

        base.OnTouchBegan(touch, pos);
        Debug.Log("touchEnd");
    }

    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {

        if (activeCollider == false)
        {
            return;
        }

        nowPostion = pos;

        base.OnTouchEnded(touch, pos, flag);


        // The full straight-line distance is used, not just the y part. For example, a touch
        // beginning at (100,100) and ending at (112,116) gives a magnitude of 20, which is not
        // under 20, so it counts as a drag and nothing is logged.
        Vector2 vec = beganPostion - pos;
        {
            float _vec_y = vec.magnitude;

            if (_vec_y < 20)
            {
                Debug.Log("GUILIstPartsProfile::OnTouchEnded()");
            }
        }
    }

    // Update is called once per frame
    protected void Update()
    {

    }

    /// <summary>
    /// Only defers to the base cleanup.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    // 報酬受取りボタン用ハンドラ
    public void Button_Reward()
    {
        // Claims using NeedNum as the reward key.
        StarCollectDialog.s_Instance.ProcessReward(this.DatData.NeedNum);
    }

}
