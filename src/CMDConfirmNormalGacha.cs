/*
 * Shows the confirmation dialog for a normal gacha spin: an alert text, up to three buttons with
 * their own labels, and the player's current points. SetAllFonts builds the button labels and the
 * alert text from the cost per spin and the spin count. InitChild finds the named children and the
 * text labels directly under them, and hooks each button to record its index when pressed. Show
 * applies the height, the positions, the labels and the point count. When only one spin is
 * available, it moves the second button aside.
 */
using UnityEngine;

public class CMDConfirmNormalGacha : CommonDialog
{
  private static string _alertString = string.Empty;
  private static float _alertTextOfsX = 0f;
  private static float _alertTextOfsY = 0f;
  private static float _additionHeight = 0f;
  private static string _buttonStr_0;
  private static string _buttonStr_1;
  private static string _buttonStr_2;
  private static int needPoint_ = 0;
  private static int avalableCt_ = 0;
  private static int hasPoint_ = 0;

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

  private exSpriteFont btnIDX0_Text = null;
  private exSpriteFont btnIDX1_Text = null;
  private exSpriteFont btnIDX2_Text = null;

  private exSpriteFont spfHasPoint = null;

  private Vector2 showOfs = new Vector2(0, 0);
  private Vector2 hideOfs = new Vector2(4000, 0);
  private Vector3 v3Tmp = new Vector3(0, 0, 0);

  /// <summary>
  /// Static index of the last button pressed, returned by GetBtnIDX. Show does not reset it.
  /// </summary>
  private static int pushedBtnIdx = 0;

  /// <summary>
  /// Sets the button labels to YES, NO and CANCEL and clears the height and offsets. Whichever of
  /// this and SetAllFonts runs last decides the alert text and the button labels.
  /// </summary>
  public static void SetAlertText(string s)
  {
    _alertString = s;
    _additionHeight = 0f;
    _buttonStr_0 = "YES";
    _buttonStr_1 = "NO";
    _buttonStr_2 = "CANCEL";
    _alertTextOfsX = 0f;
    _alertTextOfsY = 0f;
  }

  public static void SetAddHeight(float add)
  {
    _additionHeight = add;
  }

  public static void SetTextOffset(float ofsX, float ofsY)
  {
    _alertTextOfsX = ofsX;
    _alertTextOfsY = ofsY;
  }

  /// <summary>
  /// With a cost of 200 and a count of 10, the first label offers one spin for 200 points and the
  /// second offers 10 spins for 2000 points (200 * 10). The third label is cleared. The height and
  /// offsets are left as they are.
  /// </summary>
  public static void SetAllFonts(int needPoint, int avalableCt, int hasPoint)
  {
    needPoint_ = needPoint;
    avalableCt_ = avalableCt;
    hasPoint_ = hasPoint;
    _buttonStr_0 = needPoint.ToString() + "Ptで\n\r１回まわす";
    _buttonStr_1 = (needPoint * avalableCt).ToString() + "Ptで\n\r" + avalableCt.ToString() + "回まわす";
    _buttonStr_2 = string.Empty;
    _alertString = needPoint.ToString() + "Ptで１回ガチャをまわせます";
  }

  public static int GetBtnIDX(){
    return pushedBtnIdx;
  }

  // Use this for initialization
  protected override void Awake()
  {
    base.Awake();
  }

  /// <summary>
  /// Each button branch is guarded by a null check, so only the first matching child is used. A
  /// button's label is searched for only among that button's direct children.
  /// </summary>
  protected override void InitChild(Transform tm)
  {
    base.InitChild(tm);
    if (AlertText == null && tm.name == "COMMONDIALOG_TEXT")
    {
      AlertText = tm.GetComponent<exSpriteFont>();
      tmAlertText = tm;
      posAlertText = tm.localPosition;
    }
    else if (btnIDX0 == null && tm.name == "BTN_IDX0")
    {
      GUICollider cl = tm.GetComponent<GUICollider>();
      if (cl != null)
      {
        cl.onTouchEnded += delegate (UnityEngine.Touch touch, Vector2 pos, bool flag)
        {
          pushedBtnIdx = 0;
        };
      }

      btnIDX0 = tm.GetComponent<exSpriteBorder>();
      tmBtnIDX0 = tm;
      posBtnIDX0 = tm.localPosition;

      foreach (Transform c in tm)
      {
        if (btnIDX0_Text == null && c.name == "BTN_IDX0_TEXT") {
          btnIDX0_Text = c.GetComponent<exSpriteFont>();
        }
      }
    }
    else if (btnIDX1 == null && tm.name == "BTN_IDX1")
    {
      GUICollider cl = tm.GetComponent<GUICollider>();
      if (cl != null)
      {
        cl.onTouchEnded += delegate (UnityEngine.Touch touch, Vector2 pos, bool flag)
        {
          pushedBtnIdx = 1;
        };
      }

      btnIDX1 = tm.GetComponent<exSpriteBorder>();
      tmBtnIDX1 = tm;
      posBtnIDX1 = tm.localPosition;
      foreach (Transform c in tm)
      {
        if (btnIDX1_Text == null && c.name == "BTN_IDX1_TEXT") {
          btnIDX1_Text = c.GetComponent<exSpriteFont>();
        }
      }
    }
    else if (btnIDX2 == null && tm.name == "BTN_IDX2")
    {
      GUICollider cl = tm.GetComponent<GUICollider>();
      if (cl != null)
      {
        cl.onTouchEnded += delegate (UnityEngine.Touch touch, Vector2 pos, bool flag)
        {
          pushedBtnIdx = 2;
        };
      }

      btnIDX2 = tm.GetComponent<exSpriteBorder>();
      tmBtnIDX2 = tm;
      posBtnIDX2 = tm.localPosition;

      foreach (Transform c in tm)
      {
        if (btnIDX2_Text == null && c.name == "BTN_IDX2_TEXT") {
          btnIDX2_Text = c.GetComponent<exSpriteFont>();
        }
      }
    }
    else if (tm.name == "HasPoint")
    {
      foreach (Transform c in tm)
      {
        if (c.name == "NUM_POINT") {
          spfHasPoint = c.gameObject.GetComponent<exSpriteFont>();
        }
      }
    }
  }

  /// <summary>
  /// addSize is set before base.Show, as the base show receives the extra height through it.
  /// </summary>
  public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
  {
    addSize.x = 0f;
    addSize.y = _additionHeight;
    base.Show(f, sizeX, sizeY, aT);
    if (AlertText != null)
    {
      AlertText.text = _alertString;
    }

    if (tmAlertText != null)
    {
      // The position is rebuilt from the stored original, so repeated shows do not build up. A
      // stored y of 20, a height of 40 and a Y offset of 10 give -10.
      v3Tmp = posAlertText;
      v3Tmp.x += _alertTextOfsX;
      v3Tmp.y -= _additionHeight * 0.5f + _alertTextOfsY;
      tmAlertText.localPosition = v3Tmp;
    }

    if (tmBtnIDX0 != null)
    {
      v3Tmp = posBtnIDX0;
      v3Tmp.y -= _additionHeight * 0.5f;
      tmBtnIDX0.localPosition = v3Tmp;
    }
    if (tmBtnIDX1 != null)
    {
      v3Tmp = posBtnIDX1;
      v3Tmp.y -= _additionHeight * 0.5f;
      tmBtnIDX1.localPosition = v3Tmp;
    }
    if (tmBtnIDX2 != null)
    {
      v3Tmp = posBtnIDX2;
      v3Tmp.y -= _additionHeight * 0.5f;
      tmBtnIDX2.localPosition = v3Tmp;
    }

    if (btnIDX0_Text != null) {
      btnIDX0_Text.text = _buttonStr_0;
    }
    if (btnIDX1_Text != null) {
      btnIDX1_Text.text = _buttonStr_1;
    }
    if (btnIDX2_Text != null) {
      btnIDX2_Text.text = _buttonStr_2;
    }

    if (spfHasPoint != null) {
      spfHasPoint.text = hasPoint_.ToString();
    }

    // This runs after the button offsets are applied, so with a count of exactly 1 it replaces
    // button 1's shifted position with (0, 0, 4000).
    if (avalableCt_ == 1) {
      if (tmBtnIDX1 != null) {
        tmBtnIDX1.localPosition = new Vector3(0f, 0f, 4000f);
      }
    }
  }

  // Update is called once per frame
  protected override void Update()
  {
    base.Update();
  }

  public override void ClosePanel(bool animation = true)
  {
    base.ClosePanel(animation);
  }
}
