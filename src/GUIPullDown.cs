/*
 * Opens and closes a pull-down panel by animating its exSpriteBorder width and height, and reports
 * which touch panel was chosen. Show hooks one tap handler to each entry of touchPanels and starts
 * the open animation. Update waits for that animation plus waitingTime before accepting input. A
 * tap or ClosePanel plays the close animation, after which Update unhooks the handlers, hides the
 * panel and calls the finish callback with returnVal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIPullDown : GUICollider
{
    public float waitingTime = 0.3f;
    private float openWait;

    //遷移してくるタイミングで開閉の方向を決める
    public enum OpenDirection
    {
        Center = 0,
        Top = 1,
        Bottom = 2,
    }

    //戻りが配列中の順序かtransformの名前でソートか
    public enum ReturnOrder
    {
        SortTransform = 0,
        SortName = 1,
    }

    List<GUICollider> touchPanels = new List<GUICollider>();
    public bool permanentMode = false;
    public OpenDirection openDirection = OpenDirection.Center;

    Action<int> finish;

    Vector2 maxSize;
    Vector2 firstSize;
    float animeTime;
    protected Vector3 startPos;

    exSpriteBorder spriteBorder;
    protected List<Action<Touch, Vector2, bool>> eventList;  

    private bool startShow_ = false;
    private bool endShow_ = false;
    private bool closePullDown_ = true;
    protected bool startShow
    {
        get { return startShow_; }
        set { startShow_ = value; }
    }
    protected bool endShow
    {
        get { return endShow_; }
        set { endShow_ = value; }
    }
    /// <summary>
    /// closePullDown stays true while the panel is closed or still opening, which keeps the idle
    /// touch check in Update off.
    /// </summary>
    protected bool closePullDown
    {
        get { return closePullDown_; }
        set { closePullDown_ = value; }
    }

    /// <summary>
    /// returnVal is not reset between openings, so a close without a choice reports the previous
    /// index, which starts at 0.
    /// </summary>
    protected int returnVal;
	/// <summary>
	/// ポップアップを出す
	/// </summary>
	public virtual void Show(Action<int> f, float sizeX, float sizeY, float aT)
    {
        finish = f;

        this.gameObject.SetActive(false);
        // The object ends up active whatever state it was in before.
        this.gameObject.active = true;

        Vector3 nowPos = this.transform.localPosition;
        if (touchPanels.Count == 0)
        {
            this.gameObject.collider.enabled = false;
        }
        this.transform.localPosition = nowPos;

        animeTime = aT;
        firstSize = new Vector2(0, 0);
        if (spriteBorder != null)
        {
            // The animation starts from the border's own size, clamped at 0, and the close
            // animation returns to that size. Without an exSpriteBorder it starts from 0 by 0.
            firstSize = new Vector2(Mathf.Max(spriteBorder.guiBorder.border.horizontal, 0),
                                                Mathf.Max(spriteBorder.guiBorder.border.vertical, 0));
        
        }
		maxSize = new Vector2(sizeX, sizeY);
        		
        MakeAnimation(firstSize.x, firstSize.y, maxSize.x, maxSize.y, animeTime);
        eventList = new List<Action<Touch, Vector2, bool>>();
        int tmpInt = 0;
        foreach (GUICollider col in touchPanels)
        {
            AddButtonAction(tmpInt, col);
            tmpInt++;
        }
        openWait = waitingTime;
        startShow = true;
        endShow = false;
    }

    private void MakeAnimation(float fwidth, float fheight, float ewidth, float eheight, float atime)
    {
        AnimationClip myAnimationClip = new AnimationClip();
        AnimationCurve myCurveInstance = AnimationCurve.Linear(0.0f, fwidth, atime, ewidth);
        // The clip moves the exSpriteBorder fields width_ and height_ linearly from the first size
        // to the second over atime seconds, and it plays once.
        myAnimationClip.SetCurve("", typeof(exSpriteBorder), "width_", myCurveInstance);
        myCurveInstance = AnimationCurve.Linear(0.0f, fheight, atime, eheight);
        myAnimationClip.SetCurve("", typeof(exSpriteBorder), "height_", myCurveInstance);
        this.gameObject.animation.AddClip(myAnimationClip, "pullDownAnimeShow");
        this.gameObject.animation.wrapMode = WrapMode.Once;
        this.gameObject.animation.Play("pullDownAnimeShow");
    }

    public virtual void AddButtonAction(int index, GUICollider col)
    {
        //行動割り当て
        int tmp = index;
        // tmp captures this panel's index, and the handler acts only on a tap whose flag is true.
        Action<Touch, Vector2, bool> buttonAct = (touch, pos, flag) =>
        {
            if (flag)
            {
                returnVal = tmp;
                ClosePanel();
            }
        };
        eventList.Add(buttonAct);
        col.onTouchEnded += buttonAct;
    }

    public virtual void ClosePanel(bool animation = true)
    {
        // Calls are ignored while the panel is opening, including the open wait, or already
        // closing.
        if (!startShow && !endShow)
        {
            // The children are hidden at once while the root stays active, so its Animation can
            // still play the shrink.
            this.gameObject.SetActiveRecursively(false);
            this.gameObject.active = true;
            if (animation)
            {
                MakeAnimation(maxSize.x, maxSize.y, firstSize.x, firstSize.y, animeTime);
            }
            else
            {
                // Without animation the shrink still runs, but over 0.03 s.
                MakeAnimation(maxSize.x, maxSize.y, firstSize.x, firstSize.y, 0.03f);
            }

            startShow = false;
            endShow = true;
        }
    }
    public override void HideGUI()
    {
    }

    // Update is called once per frame
    protected override void Update()
    {
        if (startShow)    //開く
        {
            //開いた直後はコライダーが有効にならない理由がわからない.
            //一定時間だけコライダー有効にしないようにする
            if (!this.gameObject.animation.isPlaying)
            {
                //開ききってから判定を有効化
                this.gameObject.SetActiveRecursively(true);
                float a = Time.deltaTime;
                // openWait is checked before it is decreased, so input starts roughly waitingTime
                // plus one frame after the animation ends.
                if (openWait < 0)
                {
                    startShow = false;
                    closePullDown = false;
                }
                openWait -= a;
            }
        }
        else if (endShow) //閉じる
        {
            if (!this.gameObject.animation.isPlaying)
            {
                this.gameObject.SetActiveRecursively(false);
                this.transform.localPosition = startPos;
                HideGUI();
                GUIManager.HideCommonDialog(true);

                int tmpInt = 0;
                foreach (GUICollider col in touchPanels)
                {
                    // Handlers are removed by position, so touchPanels must keep the same order
                    // and count from Show until the close finishes.
                    col.onTouchEnded -= eventList[tmpInt];
                    tmpInt++;
                }
                endShow = false;
                closePullDown = true;
                if (finish != null)
                    finish(returnVal);
            }
        }else if(touchPanels.Count == 0 && !closePullDown && !permanentMode)
        {
            bool isTouched = false;
            if(GUIManager.someOneTouch)
            {
                isTouched = true;
            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                isTouched = true;
            }
            if (isTouched)
            {
                OnTouchEnded(new Touch(), new Vector2(), true);
            }
        }
    }
}
