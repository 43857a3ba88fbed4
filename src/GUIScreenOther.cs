/*
 * Keeps a static reference to the most recently awakened instance and turns three button events
 * into requests that open named screens through GUIMain.ReqScreen.
 */
using UnityEngine;

public class GUIScreenOther : GUIScreen {

    public static GUIScreenOther instance;

    protected override void Awake() {
        // Each later Awake replaces this reference.
        instance = this;
        base.Awake();
    }

    public override void ShowGUI() {
        base.ShowGUI();
    }

    public override void HideGUI() {
        base.HideGUI();
    }

    public void btnEventPusOther1() {
        GUIMain.ReqScreen("UIUserInfo", true);
    }

    public void btnEventPusOther2() {
        GUIMain.ReqScreen("UISupport", true);
    }

    public void btnEventPusOther3() {
        GUIMain.ReqScreen("UIRegulation", true);
    }

}
