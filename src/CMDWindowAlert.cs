/*
 * Shows an alert dialog whose message, button captions, extra height, text offset and extra
 * objects sit in static fields, so callers configure it before Show reads them. SetAlertText
 * restores every setting to its default, so it must come before the other setters or it undoes
 * them. InitChild caches the text and up to four buttons by child name, and hooks each button's
 * touch to record its index in a static field that GetBtnIDX reports. Show lays out and fills
 * these children and clones the extra objects, Update reveals the clones once the base show and
 * hide flags clear, and ClosePanel destroys them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CMDWindowAlert : CommonDialog
{
    // static
    static float    _alertTextOfsX      = 0.0f;
    static float    _alertTextOfsY      = 0.0f;
    /// <summary>
    /// Extra dialog height, passed to the base as addSize.y; Show also lowers the text and every
    /// button by half of it.
    /// </summary>
    static float    _additionHeight     = 0.0f;
    /// <summary>
    /// Captions for the four buttons, written to their text children in Show.
    /// </summary>
    static string   _buttonStr_0;
    static string   _buttonStr_1;
    static string   _buttonStr_2;
    static string   _buttonStr_3;
    static string   _alertString     = "";

    /// <summary>
    /// Prefabs to clone into the dialog on the next Show; null or empty means none.
    /// </summary>
    static List<CMDShowObject>  _showObjects    = null;
    
    /// <summary>
    /// Starts a new alert: stores the message and resets every other setting to its default,
    /// including clearing the extra objects, so call the other setters after this one.
    /// </summary>
    public static void SetAlertText(string s)
    {
        _alertString     = s;
        _additionHeight     = 0.0f;
        _buttonStr_0        = "YES";
        _buttonStr_1        = "NO";
        _buttonStr_2        = "CANCEL";
        _buttonStr_3        = "";
        _alertTextOfsX      = 0.0f;
        _alertTextOfsY      = 0.0f;
        
        _showObjects        = null;
    }

    public static void SetAddHeight(float add)
    {
        _additionHeight = add;
    }

    public static void SetTextOffset(float ofsX,float ofsY)
    {
        _alertTextOfsX = ofsX;
        _alertTextOfsY = ofsY;
    }

    /// <summary>
    /// The defaults match the ones SetAlertText restores, so the fourth button gets an empty
    /// caption unless one is given.
    /// </summary>
    public static void SetButtonFonts(string buttonStr_0 = "YES", string buttonStr_1 = "NO", string buttonStr_2 = "CANCEL", string buttonStr_3 = "")
    {
        _buttonStr_0 = buttonStr_0;
        _buttonStr_1 = buttonStr_1;
        _buttonStr_2 = buttonStr_2;
        _buttonStr_3 = buttonStr_3;
    }

    public static void SetShowObjects(List<CMDShowObject> obj)
    {
        _showObjects = obj;
    }
    
    /// <summary>
    /// Returns the index (0 to 3) of the last button whose touch ended; the field is static and
    /// nothing in this class resets it on Show, so it keeps the last press, even one from an
    /// earlier dialog, until another press overwrites it.
    /// </summary>
    public static int GetBtnIDX()
    {
        return pushedBtnIdx;
    }
    
    // non static

    exSpriteFont        AlertText;
    Transform           tmAlertText;
    /// <summary>
    /// Rest positions recorded in InitChild; Show always offsets from these, so repeated Shows do
    /// not pile up shifts.
    /// </summary>
    Vector3             posAlertText;

    exSpriteBorder      btnIDX0;
    Transform           tmBtnIDX0;
    Vector3             posBtnIDX0;

    exSpriteBorder      btnIDX1;
    Transform           tmBtnIDX1;
    Vector3             posBtnIDX1;

    exSpriteBorder      btnIDX2;
    Transform           tmBtnIDX2;
    Vector3             posBtnIDX2;

    exSpriteBorder      btnIDX3;
    Transform           tmBtnIDX3;
    Vector3             posBtnIDX3;
    
    exSpriteFont        btnIDX0_Text;
    exSpriteFont        btnIDX1_Text;
    exSpriteFont        btnIDX2_Text;
    exSpriteFont        btnIDX3_Text;

    List<GameObject>    showObjs;

    /// <summary>
    /// Set in Show when clones exist; Update uses it to activate them once.
    /// </summary>
    bool                needShow = false;
    
    /// <summary>
    /// Shared by every instance and written only by the button touch handlers.
    /// </summary>
    static int          pushedBtnIdx;

    Vector2             showOfs         = new Vector2(0f, 0f);
    Vector2             hideOfs         = new Vector2(4000f, 0f);
    /// <summary>
    /// Scratch vector reused by Show for position math.
    /// </summary>
    Vector3             v3Tmp           = new Vector3(0f, 0f, 0f);

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Matches a child by name and caches it; the null check on each field keeps the first match if
    /// two children share a name. Each button gets a touch-ended handler that records its index,
    /// and its caption is looked for among its direct children only.
    /// </summary>
    protected override void InitChild(Transform tm)
    {
        base.InitChild(tm);
        
        if (AlertText == null && tm.name=="COMMONDIALOG_TEXT")
        {
            // If the component is missing, AlertText stays null, so a later child with the same
            // name can still fill it.
            AlertText   = tm.GetComponent<exSpriteFont>();
            tmAlertText = tm;
            posAlertText = tm.localPosition;
        }
        else if (btnIDX0 == null && tm.name=="BTN_IDX0")
        {
            // Without a GUICollider the button is still cached and moved, but touching it never
            // changes the pushed index.
            GUICollider col = tm.GetComponent<GUICollider>();
            if (col!=null)
            {
                col.onTouchEnded += (touch,pos,flag)=>
                {
                    pushedBtnIdx = 0;
                };
            }

            btnIDX0     = tm.GetComponent<exSpriteBorder>(); 
            tmBtnIDX0   = tm;
            posBtnIDX0  = tm.localPosition;
            
            foreach(Transform u in tm)
            {
                if (btnIDX0_Text==null && u.name=="BTN_IDX0_TEXT")
                {
                    btnIDX0_Text = u.GetComponent<exSpriteFont>();
                }   
            }
        }
        else if (btnIDX1==null && tm.name=="BTN_IDX1")
        {
            GUICollider col = tm.GetComponent<GUICollider>();
            if (col!=null)
            {
                col.onTouchEnded += (touch,pos,flag)=>
                {
                    pushedBtnIdx = 1;
                };
            }

            btnIDX1     = tm.GetComponent<exSpriteBorder>(); 
            tmBtnIDX1   = tm;
            posBtnIDX1  = tm.localPosition;

            foreach(Transform u in tm)
            {
                if (btnIDX1_Text==null && u.name=="BTN_IDX1_TEXT")
                {
                    btnIDX1_Text = u.GetComponent<exSpriteFont>();
                }   
            }
        }
        else if (btnIDX2==null && tm.name=="BTN_IDX2")
        {
            GUICollider col = tm.GetComponent<GUICollider>();
            if (col!=null)
            {
                col.onTouchEnded += (touch,pos,flag)=>
                {
                    pushedBtnIdx = 2;
                };
            }

            btnIDX2     = tm.GetComponent<exSpriteBorder>(); 
            tmBtnIDX2   = tm;
            posBtnIDX2  = tm.localPosition;
            
            foreach(Transform u in tm)
            {
                if (btnIDX2_Text==null && u.name=="BTN_IDX2_TEXT")
                {
                    btnIDX2_Text = u.GetComponent<exSpriteFont>();
                }   
            }
        }
        else if (btnIDX3==null && tm.name=="BTN_IDX3")
        {
            GUICollider col = tm.GetComponent<GUICollider>();
            if (col!=null)
            {
                col.onTouchEnded += (touch,pos,flag)=>
                {
                    pushedBtnIdx = 3;
                };
            }

            btnIDX3     = tm.GetComponent<exSpriteBorder>(); 
            tmBtnIDX3   = tm;
            posBtnIDX3  = tm.localPosition;

            foreach(Transform u in tm)
            {
                if (btnIDX3_Text==null && u.name=="BTN_IDX3_TEXT")
                {
                    btnIDX3_Text = u.GetComponent<exSpriteFont>();
                }   
            }
        }
    }

    /// <summary>
    /// Sets addSize before base.Show so the base sees the extra height, then applies the message,
    /// the positions and the captions from the static settings.
    /// </summary>
    public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
    {
        addSize.x = 0;
        addSize.y = _additionHeight;

        base.Show(f, sizeX, sizeY, aT);
        
        if (AlertText!=null)
        {
            AlertText.text  = _alertString;
        }

        if (tmAlertText!=null)
        {
            v3Tmp   = posAlertText;
            v3Tmp.x += _alertTextOfsX;
            // Example: extra height 40 and ofsY 10 place the text 20 + 10 = 30 units below its
            // rest y; a positive ofsY moves it down.
            v3Tmp.y -= _additionHeight/2 + _alertTextOfsY;
            tmAlertText.localPosition = v3Tmp;
        }

        if (tmBtnIDX0!=null)
        {
            v3Tmp   = posBtnIDX0;
            // Buttons move down by half the extra height only; the text offsets do not affect
            // them.
            v3Tmp.y -= _additionHeight/2;
            tmBtnIDX0.localPosition = v3Tmp;
        }

        if (tmBtnIDX1!=null)
        {
            v3Tmp   = posBtnIDX1;
            v3Tmp.y -= _additionHeight/2;
            tmBtnIDX1.localPosition = v3Tmp;
        }

        if (tmBtnIDX2!=null)
        {
            v3Tmp   = posBtnIDX2;
            v3Tmp.y -= _additionHeight/2;
            tmBtnIDX2.localPosition = v3Tmp;
        }

        if (tmBtnIDX3!=null)
        {
            v3Tmp   = posBtnIDX3;
            v3Tmp.y -= _additionHeight/2;
            tmBtnIDX3.localPosition = v3Tmp;
        }

        // A caption is written whenever its text child was found, including the empty default for
        // the fourth button.
        if (btnIDX0_Text!=null)
        {	
            btnIDX0_Text.text = _buttonStr_0;
        }

        if (btnIDX1_Text!=null)
        {	
            btnIDX1_Text.text = _buttonStr_1;
        }

        if (btnIDX2_Text!=null)
        {	
            btnIDX2_Text.text = _buttonStr_2;
        }

        if (btnIDX3_Text!=null)
        {	
            btnIDX3_Text.text = _buttonStr_3;
        }

        // Replaced on every Show, so ClosePanel only destroys the clones made by the latest Show.
        showObjs = new List<GameObject>();
        needShow = false;
        if (_showObjects!=null && _showObjects.Count > 0)
        {
            for (int i=0;i<_showObjects.Count;i++ )
            {
                // Each clone is parented to the dialog, placed at its configured local offset, and
                // its collider, if any, takes the configured active flag.
                GameObject tm = Instantiate(_showObjects[i].obj) as GameObject;
                tm.transform.parent = this.transform;
                tm.transform.localPosition = _showObjects[i].ofsPos;

                GUICollider col = tm.GetComponent<GUICollider>();
                if (col!=null)
                {
                    col.activeCollider  = _showObjects[i].colliderActive; 
                }
                                
                // Clones start hidden and stay so until Update sees both startShow and endShow
                // false.
                tm.SetActiveRecursively(false);                
                showObjs.Add(tm);
                
                needShow            = true;
            }
        }
    }

    protected override void Update()
    {
        base.Update();

        // Runs once per Show: needShow is cleared after every clone is activated.
        if (!startShow && !endShow && needShow)
        {
            for (int i = 0; i < showObjs.Count; i++)
            {
                showObjs[i].SetActiveRecursively(true);
            }
            needShow = false;
        }
    }

    public override void ClosePanel(bool animation = true)
    {
        // Clones are destroyed here straight away, whatever the animation flag.
        base.ClosePanel(animation);

        if (showObjs!=null)
        {
            for (int i = 0; i < showObjs.Count; i++)
            {
                Destroy(showObjs[i]);
            }
        }
        // Nulled so a second ClosePanel skips the loop.
        showObjs = null;
    }
}
