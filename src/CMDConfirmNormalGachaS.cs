/*
 * Shows a confirmation dialog that asks whether to spin a named gacha a given number of times. It
 * displays the current points and the points that would remain after the spins. SetAllFonts stores
 * the cost, the count, the current points and the title, and builds the question text. InitChild
 * finds the button labels and the point labels by name and hooks the buttons to record the pressed
 * index. Show writes everything into the labels.
 */
using UnityEngine;

public class CMDConfirmNormalGachaS : CommonDialog
{
  public const string isName = "CMDConfirmNormalGachaS";
  private static string _alertString = string.Empty;
  private static string _alertTitleString = string.Empty;
  private static string _buttonStr_0;
  private static string _buttonStr_1;
  private static int needPoint_ = 0;
  private static int avalableCt_ = 0;
  private static int hasPoint_ = 0;


  /// <summary>
  /// The alert and title labels are assigned in the inspector, not found in InitChild.
  /// </summary>
  [SerializeField]
  private GameStringsFont AlertText = null;

  [SerializeField]
  private GameStringsFont AlertTitleText = null;

  private exSpriteFont btnIDX0_Text = null;
  private exSpriteFont btnIDX1_Text = null;

  private exSpriteFont spfHasPoint = null;
  private exSpriteFont spfAftPoint = null;

  private static int pushedBtnIdx = 0;

  /// <summary>
  /// The title is used both as the dialog heading and inside the question. The second button's
  /// label is set to empty.
  /// </summary>
  public static void SetAllFonts(int needPoint, int avalableCt, int hasPoint, string gachaTitle = "ノーマルガチャ")
  {
    needPoint_ = needPoint;
    avalableCt_ = avalableCt;
    hasPoint_ = hasPoint;
    _alertString = gachaTitle + "を" + avalableCt.ToString() + "回まわしますか？";
    _alertTitleString = gachaTitle;
    _buttonStr_0 = "まわす";
    _buttonStr_1 = string.Empty;
  }

  public static int GetBtnIDX() {
    return pushedBtnIdx;
  }

  // Use this for initialization
  protected override void Awake()
  {
    base.Awake();
  }

  protected override void InitChild(Transform tm)
  {
   
    base.InitChild(tm);
    // This branch has no null guard, so every child named BTN_IDX0 adds another touch handler.
    if (tm.name == "BTN_IDX0")
    {
      GUICollider cl = tm.GetComponent<GUICollider>();
      if (cl != null)
      {
        cl.onTouchEnded += delegate (UnityEngine.Touch touch, Vector2 pos, bool flag)
        {
          pushedBtnIdx = 0;
        };
      }

      foreach (Transform c in tm)
      {
        if (btnIDX0_Text == null && c.name == "BTN_IDX0_TEXT")
        {
          btnIDX0_Text = c.GetComponent<exSpriteFont>();
        }
      }
    }
    else if (tm.name == "BTN_IDX1")
    {
      GUICollider cl = tm.GetComponent<GUICollider>();
      if (cl != null)
      {
        cl.onTouchEnded += delegate (UnityEngine.Touch touch, Vector2 pos, bool flag)
        {
          pushedBtnIdx = 1;
        };
      }

      foreach (Transform c in tm)
      {
        if (btnIDX1_Text == null && c.name == "BTN_IDX1_TEXT")
        {
          btnIDX1_Text = c.GetComponent<exSpriteFont>();
        }
      }
    }
    else if (tm.name == "HasPoint")
    {
      foreach (Transform c in tm)
      {
        if (c.name == "NUM_POINT")
        {
          spfHasPoint = c.gameObject.GetComponent<exSpriteFont>();
        }
        if (c.name == "NUM_POINT_AFTER")
        {
          spfAftPoint = c.gameObject.GetComponent<exSpriteFont>();
        }
      }
    }
  }

  public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
  {
    base.Show(f, sizeX, sizeY, aT);

    if (AlertText != null)
    {
      AlertText.text = _alertString;
    }
    if (AlertTitleText != null) {
      AlertTitleText.text = _alertTitleString;
    }
    // These four labels are used without null checks, so InitChild must have found all of them
    // before Show runs. The remaining points are the current points minus the cost times the
    // count. For example, 1000 - 200 * 3 gives 400, and the result is shown even when it is
    // negative.
    spfHasPoint.text = hasPoint_.ToString();
    spfAftPoint.text = (hasPoint_ - needPoint_ * avalableCt_).ToString();
    btnIDX0_Text.text = _buttonStr_0;
    btnIDX1_Text.text = _buttonStr_1;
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
