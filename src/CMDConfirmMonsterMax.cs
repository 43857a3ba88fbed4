/*
 * Shows a confirmation dialog with an alert text, up to four buttons and two numeric labels, and
 * records which button was pressed. Callers set the static state first: SetAlertText, then
 * SetAddHeight, SetTextOffset and SetAllFonts. InitChild picks out children by name, keeps their
 * components and starting local positions, and hooks each button's touch-end event to store its
 * index. Show writes the numbers and text, grows the dialog by the extra height, and moves the
 * text and buttons down to match. Callers read the pressed index afterwards through GetBtnIDX.
 */
using UnityEngine;

public class CMDConfirmMonsterMax : CommonDialog {
  /// <summary>
  /// Static dialog settings shared by all instances and read by Show; they persist between dialogs
  /// until they are set again.
  /// </summary>
  private static string _alertString = string.Empty;
  private static float _alertTextOfsX = 0f;
  private static float _alertTextOfsY = 0f;
  private static float _additionHeight = 0f;
  private static int monsterCount_ = 0;
  private static int monsterNumMax_ = 0;

  private exSpriteFont AlertText = null;
  private Transform tmAlertText;
  private Vector3 posAlertText;

  private exSpriteBorder btnIDX0 = null;
  private Transform tmBtnIDX0;
  private Vector3 posBtnIDX0;
  private exSpriteBorder btnIDX1 = null;
  private Transform tmBtnIDX1;
  private Vector3 posBtnIDX1;
  private exSpriteBorder btnIDX2 = null;
  private Transform tmBtnIDX2;
  private Vector3 posBtnIDX2;
  private exSpriteBorder btnIDX3 = null;
  private Transform tmBtnIDX3;
  private Vector3 posBtnIDX3;

  private exSpriteFont monsterCount_Text = null;
  private exSpriteFont monsterNumMax_Text = null;

  private Vector2 showOfs = new Vector2(0, 0);
  private Vector2 hideOfs = new Vector2(4000, 0);
  private Vector3 v3Tmp = new Vector3(0, 0, 0);

  /// <summary>
  /// Index of the last button whose touch ended. It starts at 0 and Show does not reset it, so
  /// before any press it still holds the previous dialog's value.
  /// </summary>
  private static int pushedBtnIdx = 0;

  /// <summary>
  /// Resets the extra height and the text offsets to zero, so SetAddHeight and SetTextOffset must
  /// be called after this, or their values are lost.
  /// </summary>
  public static void SetAlertText(string s) {
    _alertString = s;
    _additionHeight = 0f;
    _alertTextOfsX = 0f;
    _alertTextOfsY = 0f;
  }

  public static void SetAddHeight(float add) {
    _additionHeight = add;
  }

  public static void SetTextOffset(float ofsX, float ofsY) {
    _alertTextOfsX = ofsX;
    _alertTextOfsY = ofsY;
  }

  public static void SetAllFonts(int monsterCount, int monsterNumMax) {
    monsterCount_    = monsterCount;
    monsterNumMax_   = monsterNumMax;
  }

  public static int GetBtnIDX() {
    return pushedBtnIdx;
  }

  // Use this for initialization
  protected override void Awake() {
    base.Awake();
  }

  /// <summary>
  /// Each branch checks its field for null, so only the first child with a matching name is kept.
  /// The original local position is stored so that Show can always compute offsets from it.
  /// </summary>
  protected override void InitChild(Transform tm) {
    base.InitChild(tm);
    if (AlertText == null && tm.name == "COMMONDIALOG_TEXT") {
      AlertText = tm.GetComponent<exSpriteFont>();
      tmAlertText = tm;
      posAlertText = tm.localPosition;
    }
    else if (btnIDX0 == null && tm.name == "BTN_IDX0") {
      GUICollider cl = tm.GetComponent<GUICollider>();
      if (cl != null) {
        // The handler ignores the touch arguments and only records which button it belongs to.
        cl.onTouchEnded += delegate(UnityEngine.Touch touch, Vector2 pos, bool flag) {
          pushedBtnIdx = 0;
        };
      }

      btnIDX0 = tm.GetComponent<exSpriteBorder>();
      tmBtnIDX0 = tm;
      posBtnIDX0 = tm.localPosition;
    }
    else if (btnIDX1 == null && tm.name == "BTN_IDX1") {
      GUICollider cl = tm.GetComponent<GUICollider>();
      if (cl != null) {
        cl.onTouchEnded += delegate (UnityEngine.Touch touch, Vector2 pos, bool flag) {
          pushedBtnIdx = 1;
        };
      }

      btnIDX1 = tm.GetComponent<exSpriteBorder>();
      tmBtnIDX1 = tm;
      posBtnIDX1 = tm.localPosition;
    }
    else if (btnIDX2 == null && tm.name == "BTN_IDX2") {
      GUICollider cl = tm.GetComponent<GUICollider>();
      if (cl != null) {
        cl.onTouchEnded += delegate (UnityEngine.Touch touch, Vector2 pos, bool flag) {
          pushedBtnIdx = 2;
        };
      }

      btnIDX2 = tm.GetComponent<exSpriteBorder>();
      tmBtnIDX2 = tm;
      posBtnIDX2 = tm.localPosition;
    }
    else if (btnIDX3 == null && tm.name == "BTN_IDX3") {
      GUICollider cl = tm.GetComponent<GUICollider>();
      if (cl != null) {
        cl.onTouchEnded += delegate (UnityEngine.Touch touch, Vector2 pos, bool flag) {
          pushedBtnIdx = 3;
        };
      }

      btnIDX3 = tm.GetComponent<exSpriteBorder>();
      tmBtnIDX3 = tm;
      posBtnIDX3 = tm.localPosition;
    }
    else if (monsterCount_Text == null && tm.name == "MONSTER_COUNT") {
      monsterCount_Text = tm.GetComponent<exSpriteFont>();
    }
    else if (monsterNumMax_Text == null && tm.name == "MONSTER_NUM_MAX") {
      monsterNumMax_Text = tm.GetComponent<exSpriteFont>();
    }
  }

  public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT) {
    if(monsterCount_Text != null) {
      // Concatenating with an empty string turns the integer into its decimal text.
      monsterCount_Text.text = "" + monsterCount_;
    }
    if (monsterNumMax_Text != null) {
      monsterNumMax_Text.text = "" + monsterNumMax_;
    }

    // addSize is set before base.Show so that the extra height is already in place when the base
    // show runs.
    addSize.x = 0f;
    addSize.y = _additionHeight;
    base.Show(f, sizeX, sizeY, aT);
    if (AlertText != null) {
      AlertText.text = _alertString;
    }

    if (tmAlertText != null) {
      // The position is rebuilt from the stored original each time, so repeated Show calls do not
      // add up. With a stored y of 20, an extra height of 40 and an offset of 10, y becomes 20 -
      // (20 + 10) = -10. A positive Y offset moves the text down.
      v3Tmp = posAlertText;
      v3Tmp.x += _alertTextOfsX;
      v3Tmp.y -= _additionHeight * 0.5f + _alertTextOfsY;
      tmAlertText.localPosition = v3Tmp;
    }

    if (tmBtnIDX0 != null) {
      // Each button moves down by half the extra height, so an extra 40 moves it 20 lower.
      v3Tmp = posBtnIDX0;
      v3Tmp.y -= _additionHeight * 0.5f;
      tmBtnIDX0.localPosition = v3Tmp;
    }
    if (tmBtnIDX1 != null) {
      v3Tmp = posBtnIDX1;
      v3Tmp.y -= _additionHeight * 0.5f;
      tmBtnIDX1.localPosition = v3Tmp;
    }
    if (tmBtnIDX2 != null) {
      v3Tmp = posBtnIDX2;
      v3Tmp.y -= _additionHeight * 0.5f;
      tmBtnIDX2.localPosition = v3Tmp;
    }
    if(tmBtnIDX3 != null) {
      v3Tmp = posBtnIDX3;
      v3Tmp.y -= _additionHeight * 0.5f;
      tmBtnIDX3.localPosition = v3Tmp;
    }
  }

  // Update is called once per frame
  protected override void Update() {
    base.Update();
  }

  public override void ClosePanel(bool animation = true) {
    base.ClosePanel(animation);
  }
}
