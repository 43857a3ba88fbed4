/*
 * Holds the message and button captions for a dialog with yes, no and cancel buttons in static
 * fields until the dialog is shown, then copies them into the assigned text labels. Callers first
 * store the strings with SetAllText, then call Show, which runs the base show and writes the
 * strings into the labels. Each stored set of strings is used once, because writing it to the
 * labels clears it.
 */
using UnityEngine;

public class CMDCommonDialogYNC : CommonDialog {
    [SerializeField]
    private GameStringsFont gsfMessage = null;

    [SerializeField]
    private GameStringsFont gsfYes = null;

    [SerializeField]
    private GameStringsFont gsfNo = null;

    [SerializeField]
    private GameStringsFont gsfCancel = null;

    //メッセージ指定(更新時にTextにセットする)
    public static string Message = string.Empty;
    /// <summary>
    /// These static fields are shared by every instance, so the last SetAllText call decides what
    /// the next shown dialog displays.
    /// </summary>
    public static string BottunYes = string.Empty;
    public static string BottunNo = string.Empty;
    public static string BottunCancel = string.Empty;

    protected override void Awake() {
        base.Awake();
    }

    protected override void InitChild(Transform tran) {
        base.InitChild(tran);

    }

    /// <summary>
    /// 各種テキストを変更</summary>
    /// <param name="_message">
    /// メッセージ欄に表示するテキスト</param>
    /// <param name="_bottunYes">
    /// ボタンYESに表示するテキスト</param>
    /// <param name="_bottunNo">
    /// ボタンNOに表示するテキスト</param>
    /// <param name="_bottunCancel">
    /// ボタンCANCELに表示するテキスト</param>
    public static void SetAllText(string _message = "", string _bottunYes = "", string _bottunNo = "", string _bottunCancel = "") {
      //Update以下でテキストに文字列を表示させたいので一旦変数に保持する
      Message = _message;
      BottunYes = _bottunYes;
      BottunNo = _bottunNo;
      BottunCancel = _bottunCancel;
    }

    /// <summary>
    /// 表示テキストを指定文字列に更新</summary>
    private void UpdateText() {
      //各種文字列更新
      if (gsfMessage != null) {
        gsfMessage.text = Message;
      }
      if (gsfYes != null) {
        gsfYes.text = BottunYes;
      }
      if (gsfNo != null) {
        gsfNo.text = BottunNo;
      }
      if (gsfCancel != null) {
        gsfCancel.text = BottunCancel;
      }

      //消したいのでStringを空に再設定
      Message = string.Empty;
      BottunYes = string.Empty;
      BottunNo = string.Empty;
      BottunCancel = string.Empty;
    }
    public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT) {
      base.Show(f, sizeX, sizeY, aT);

      //テキスト更新
      UpdateText();
    }
}
