/*
 * Shows a named speaker's lines one character at a time and moves through them on screen touches,
 * then reports completion through SendMessage. A caller sets the lines with setMessageText and
 * then calls startMessage. Update reveals text while the state is _READ, and
 * invisibleTouchScreenBtn either completes the current line or moves to the next, calling the
 * callback after the last line. ShowOneTimeMessage is a separate path that fills the same window
 * and attaches fade components without using the state machine.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageTextManager : MonoBehaviour {

    public enum _MESSAGE_TEXT_STATE
    {
        _NONE = -1,
        _READ,
        _READ_WAIT,
    }

    /// <summary>
    /// Seconds between revealed characters; a character is added once the accumulated time exceeds
    /// this value.
    /// </summary>
    [SerializeField] float messageSpeed = 0.5f;
    [SerializeField] GameObject invisibleTouchScreen = null;
    [SerializeField] GameObject callBackObject = null;
    [SerializeField] GameObject messageWindowGO = null;
    [SerializeField] UISprite bossMessageBG = null;
    [SerializeField] GameObject messageNext = null;

    private string callBackFancName;
    private float messageSpeedCount;
    private float msgNextMovePos = -32.0f;
    private int messageTextCurrentLength;
    private int messageTextListIndex;
    private List<string> messageTextList;
    private GameStringsFont messageTextObj;
    private _MESSAGE_TEXT_STATE state = _MESSAGE_TEXT_STATE._NONE;


    // Use this for setup
    public void setMessageText(string nameText, List<string> _messageTextList, GameStringsFont _gameStringsFont, string _callBackFancName)
    {
        // クリアしておく
        messageNext.SetActive(false);

        // クリアしておく
        messageTextList.Clear();
        // Clear runs on the list held before this call, and then the reference is replaced by the
        // caller's list, so passing that same list instance again hands over an emptied list.
        // Start must have run first, because it creates the initial list.
        messageTextList = _messageTextList;
        messageTextObj = _gameStringsFont;
        callBackFancName = _callBackFancName;
        messageTextObj.text = string.Empty;
        // Starting at 1 makes the first reveal show one character.
        messageTextCurrentLength = 1;
        messageTextListIndex = 0;

        // 名前
        UILabel bossNameLabel = messageWindowGO.transform.FindChild("BossNameLabel").GetComponent<UILabel>();
        bossNameLabel.text = nameText;

    }
    public void startMessage()
    {
        bossMessageBG.transform.gameObject.SetActive(true);
        messageTextObj.gameObject.SetActive(true);
        invisibleTouchScreen.SetActive(true);
        // Entering _READ starts the reveal in Update; setMessageText must come first so the list,
        // text object and callback name are set.
        state = _MESSAGE_TEXT_STATE._READ;
    }

    void Start()
    {
        //初期化
        messageTextList = new List<string>();
    }

    // Update is called once per frame
    void Update()
    {

        switch (state)
        {
            case _MESSAGE_TEXT_STATE._READ:

                // リストが無い場合は文字を削る警告を防ぐため即処理
                if (messageTextList.Count == 0)
                {
                    // An empty list skips straight to the wait state and shows the next marker
                    // with no text.
                    messageNext.SetActive(true);
                    state = _MESSAGE_TEXT_STATE._READ_WAIT;
                    break;
                }

                // Example with messageSpeed 0.5 and the line "abc": "a" shows after about 0.5 s,
                // "ab" after about 1 s, and "abc" after about 1.5 s, when the length (now 4)
                // exceeds 3 and the state becomes _READ_WAIT.
                if (messageSpeed < messageSpeedCount)
                {
                    //次の一文字足す
                    messageTextObj.text = messageTextList[messageTextListIndex].Substring(0, messageTextCurrentLength);
                    messageTextCurrentLength++;
                    //文字数カウントリセット
                    messageSpeedCount = 0;
                    //文字数全て足されてるか調べる
                    if (messageTextList[messageTextListIndex].Length < messageTextCurrentLength)
                    {
                        //次へ〜ドット絵
                        messageNext.SetActive(true);
                        state = _MESSAGE_TEXT_STATE._READ_WAIT;
                    }
                }
                // Added after the reset, so the frame that reveals a character already counts
                // toward the next one.
                messageSpeedCount += Time.deltaTime;

                break;
            case _MESSAGE_TEXT_STATE._READ_WAIT:
                break;
        }

    }

    // 画面タッチ
    void invisibleTouchScreenBtn()
    {
        switch (state)
        {
            // Setting the length to the full line does not show it immediately; the next timer
            // tick in Update shows the whole line and then switches to _READ_WAIT.
            case _MESSAGE_TEXT_STATE._READ:
                // 全文字を一気に表示
                messageTextCurrentLength = messageTextList[messageTextListIndex].Length;
                GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_PAGE_NEXT, false, false, 3);
                break;

            case _MESSAGE_TEXT_STATE._READ_WAIT:
                // Moves to the next line. Past the last one, the method named in setMessageText is
                // invoked on callBackObject and the state becomes _NONE, where touches do nothing.
                messageTextListIndex++;
                // 全メッセージ終了
                if (messageTextList.Count <= messageTextListIndex)
                {
                    callBackObject.SendMessage(callBackFancName);
                    messageTextObj.gameObject.SetActive(false);
                    invisibleTouchScreen.SetActive(false);
                    state = _MESSAGE_TEXT_STATE._NONE;
                }
                // 次のメッセージへ
                else
                {
                    messageTextObj.text = string.Empty;
                    messageTextCurrentLength = 1;
                    messageNext.SetActive(false);
                    state = _MESSAGE_TEXT_STATE._READ;
                }
                GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_PAGE_NEXT, false, false, 3);
                break;
        }
    }

    // 一度だけメッセージを表示してフェードさせる
    public void ShowOneTimeMessage(string nameText, string messageText, float fadeInDelay = 0f, float fadeOutDelay = 0f)
    {
        // Does not change state or the line list. Each call adds a new GameBattleEventMessageStart
        // to the background, text and name objects with the given delays.
        messageWindowGO.SetActive(true);
        messageWindowGO.transform.FindChild("MessageNext").gameObject.SetActive(false);
        messageWindowGO.transform.localPosition = new Vector3(0f, 29f, 0f);

        // 背景
        GameBattleEventMessageStart bgFade = bossMessageBG.transform.gameObject.AddComponent<GameBattleEventMessageStart>();
        bgFade.fadeInDelay = fadeInDelay;
        bgFade.fadeOutDelay = fadeOutDelay;
        bgFade.StartMessageFading(null);

        // 本文
        GameStringsFont bossMessageText = messageWindowGO.transform.FindChild("BossMessageText").GetComponent<GameStringsFont>();
        bossMessageText.text = Misc.AdjustReturnKeyWord(messageText);
        GameBattleEventMessageStart textFade = bossMessageText.transform.gameObject.AddComponent<GameBattleEventMessageStart>();
        textFade.fadeInDelay = fadeInDelay;
        textFade.fadeOutDelay = fadeOutDelay;
        textFade.StartMessageFading(null);

        // 名前
        UILabel bossNameLabel = messageWindowGO.transform.FindChild("BossNameLabel").GetComponent<UILabel>();
        bossNameLabel.text = nameText;
        GameBattleEventMessageStart nameFade = bossNameLabel.transform.gameObject.AddComponent<GameBattleEventMessageStart>();
        nameFade.fadeInDelay = fadeInDelay;
        nameFade.fadeOutDelay = fadeOutDelay;
        nameFade.StartMessageFading(null);
    }
}
