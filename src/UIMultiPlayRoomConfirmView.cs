/*
 * Confirmation popup for a multiplayer room. Awake stores the instance in a static field and moves
 * the window to z -400 so it sits in front of other UI. Callers register the OK and cancel actions
 * with SetButtonAction before any button is pressed. Either button shrinks the window to 1% scale
 * over 0.16 s and has iTween call DestroyWindow when the tween ends. The matching callback runs at
 * once, before the window is gone. The OK path first loads the deck settings view under the same
 * parent.
 */
using UnityEngine;
using System.Collections;

public class UIMultiPlayRoomConfirmView : GUICommonMultiView
{
    // パーツ本体
    public static UIMultiPlayRoomConfirmView instance;

    // レイアウト
    System.Action m_OkCallback;
    System.Action m_CancelCallback;

    protected override void Awake()
    {
        base.Awake();
        instance = this;
        SetCommonUI();
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void ShowGUI()
    {
        base.ShowGUI();
    }

    void SetCommonUI()
    {
        // 1st layerに変更
        Util.SetLocalZ(gameObject.transform, -400.0f);
    }

    /// <summary>
    /// 全システムの再構築
    /// </summary>
    public void AllBuild()
    {
        
    }

    /// <summary>
    /// okボタン挙動用コール
    /// </summary>
    public void PushOkButton()
    {

        GameObject main = GUIManager.LoadCommonGUI("MultiPlay/UIMultiPlayDeckSettings", gameObject.transform.parent.gameObject);
        
        Hashtable args = new Hashtable();
        float sindou = 0f;
        Vector3 scaleVec = new Vector3(0.01f,0.01f,1.0f);
        
        // A leftover tween is removed first so it cannot fight the new scale-down.
        DeleteiTween(gameObject);
        args.Add("x", scaleVec.x);
        args.Add("y", scaleVec.y);
        args.Add("time", 0.16f);
        args.Add("delay", sindou);
        args.Add("easeType", "easeInSine");
        args.Add("oncompletetarget", gameObject);
        // iTween calls this method by name on oncompletetarget, so renaming DestroyWindow stops
        // the window from closing.
        args.Add("oncomplete", "DestroyWindow");	// ウインドウ削除
        args.Add("islocal", true);

        iTween.ScaleTo(gameObject, args);

        // A null callback is skipped, so without SetButtonAction the button only closes the
        // window.
        if (m_OkCallback != null)
        {
            m_OkCallback();
        }
    }

    /// <summary>
    /// cancelボタン挙動用コール
    /// </summary>
    public void PushCancelButton()
    {
        Hashtable args = new Hashtable();
        float sindou = 0f;
        Vector3 scaleVec = new Vector3(0.01f, 0.01f, 1.0f);

        DeleteiTween(gameObject);
        args.Add("x", scaleVec.x);
        args.Add("y", scaleVec.y);
        args.Add("time", 0.16f);
        args.Add("delay", sindou);
        args.Add("easeType", "easeInSine");
        args.Add("oncompletetarget", gameObject);
        args.Add("oncomplete", "DestroyWindow");	// ウインドウ削除
        args.Add("islocal", true);

        iTween.ScaleTo(gameObject, args);

        if (m_CancelCallback != null)
        {
            m_CancelCallback();
        }
    }

    public void SetButtonAction(System.Action OkCallback, System.Action CancelCallback)
    {
        m_OkCallback = OkCallback;
        m_CancelCallback = CancelCallback;
    }

    void DestroyWindow()
    {
        Destroy(gameObject);
    }

    void DeleteiTween(GameObject go)
    {
        iTween component = go.GetComponent<iTween>();

        if (null != component)
        {
            Destroy(component);
        }
    }
}
