/*
 * Creates a web view when the behaviour starts, loads Url into it and turns strings the page sends
 * back into game actions. The first callback given to Init splits each message on commas and
 * dispatches by prefix: SendMessage and BroadcastMessage reach a named object only if its
 * "object,method" pair is listed in MessageTargets, ReqScreen asks GUIMain for a screen,
 * InAppPurchases starts a purchase, and strings starting with http open in the system browser. The
 * second callback answers a load error by telling a title-scene object to exit. On macOS and iOS a
 * script is injected that gives the page window.Unity.call for sending messages.
 */
using UnityEngine;

public class WebViewBase : GameBehaviour
{
    public string Url;
    // The "object,method" pairs that a page's SendMessage or BroadcastMessage may reach; set with Url.
    public string[] MessageTargets = new string[0];

    /// <summary>
    /// Created in Start and kept protected, so subclasses can drive the same view once base.Start
    /// has run.
    /// </summary>
    protected WebViewObject webViewObject;
    private static System.Action<string> wk;
    private static System.Action<int> wl;

    protected virtual void Start()
    {
        webViewObject = new GameObject("WebViewObject").AddComponent<WebViewObject>();
        webViewObject.Init(
            (msg) =>
            {
                if(msg.StartsWith("SendMessage"))
                {
                    // Expected form is "SendMessage,object,method[,argument]";
                    // "SendMessage,Menu,Open" splits into three parts, so Open is called with no
                    // argument.
                    var values = msg.Split(',');
                    GameObject obj = GameObject.Find(values[1]);
                    if(obj != null && System.Array.IndexOf(MessageTargets, values[1] + "," + values[2]) >= 0)
                    {
                        if(values.Length < 4)
                        {
                            obj.SendMessage(values[2], SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            // The argument may itself hold commas that Split cut apart; parts 3
                            // onward are joined again, so "SendMessage,Menu,Show,a,b" passes
                            // "a,b".
                            string txt = values[3];
                            for(int i=4; i<values.Length; ++i)
                            {
                                txt = txt + "," + values[i];
                            }
                            obj.SendMessage(values[2], txt, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
                else if (msg.StartsWith("BroadcastMessage"))
                {
                    var values = msg.Split(',');
                    GameObject obj = GameObject.Find(values[1]);
                    if (obj != null && System.Array.IndexOf(MessageTargets, values[1] + "," + values[2]) >= 0)
                    {
                        if (values.Length < 4)
                        {
                            // Same allow-list check as SendMessage, but the method is also called
                            // on the object's children.
                            obj.BroadcastMessage(values[2], SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            string txt = values[3];
                            for (int i = 4; i < values.Length; ++i)
                            {
                                txt = txt + "," + values[i];
                            }
                            obj.BroadcastMessage(values[2], txt, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
                else if(msg.StartsWith("ReqScreen"))
                {
                    var values = msg.Split(',');
                    // Only part 1 is read; "ReqScreen,Shop" requests the Shop screen.
                    GUIMain.ReqScreen(values[1], true);
                }
                else if(msg.StartsWith("InAppPurchases"))
                {
                    var values = msg.Split(',');

                    GameObject obj = GameObject.Find("InAppPurchasesObject");
                    if(obj != null)
                    {
                        InAppPurchasesObject.BuyItem("InAppPurchasesObject", values[1]);
                    }
                }
                else if(msg.StartsWith("http"))
                {
                    // The whole message is used as the URL.
                    Application.OpenURL(msg);
                }

                // Every message, whether or not a branch above handled it, is logged outside
                // release builds.
                if (!Property.release)
                {
                    Debug.Log(string.Format("CallFromJS[{0}]", msg));
                }
            },
            (error) =>
            {
                // Error callback: the error text is ignored, and a title-scene object, if present,
                // is told to take its error exit.
                GameObject obj = GameObject.Find("iPadTitleScene");

                if( obj != null )
                {
                    obj.SendMessage("ClickNext", "ErrorExit", SendMessageOptions.DontRequireReceiver);
                }
            }
        );
        
        // Loading follows Init, which has registered the callbacks above.
        webViewObject.LoadURL(Url);
        webViewObject.SetVisibility(true);


        switch (Application.platform)
        {
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.IPhonePlayer:
                // The injected function sends a message by adding an iframe whose source is
                // "unity:" plus the message and removing it at once; it is defined on the page's
                // load event.
                webViewObject.EvaluateJS("window.addEventListener('load', function() {" +
                    "\twindow.Unity = {" +
                    "\t\tcall:function(msg) {" +
                    "\t\t\tvar iframe = document.createElement('IFRAME');" +
                    "\t\t\tiframe.setAttribute('src', 'unity:' + msg);" +
                    "\t\t\tdocument.documentElement.appendChild(iframe);" +
                    "\t\t\tiframe.parentNode.removeChild(iframe);" +
                    "\t\t\tiframe = null;" +
                    "\t\t}" +
                    "\t}}, false);");
                break;
        }
    }
}
