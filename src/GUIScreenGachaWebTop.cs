/*
 * Opens an embedded web view at a configured rectangle and URL when the screen wakes, signing the
 * GET request with an OAuth header, and tears the view down on destroy. The view's callback logs
 * "success" and parses any other value except "error" as a JSON dictionary.
 */
using UnityEngine;

public class GUIScreenGachaWebTop : GUIScreen
{
    public float WEB_X;
    public float WEB_Y;
    public string WEB_URL = string.Empty;
    public float WEB_WIDTH = 200;
    public float WEB_HEIGHT = 200;

    public static GUIScreenGachaWebTop s_Instance = null;
    protected override void Awake()
    {
        //web初期化
        NpWebViewController.WebViewInit();
        NpWebViewController.WebViewRectSize(WEB_X, WEB_Y, WEB_WIDTH, WEB_HEIGHT);
        // The OAuth header is built for the same method and URL that the view opens.
        string header = NpOAuthController.genereateOAuthRequestHeaderString("GET",WEB_URL, null);
        NpWebViewController.OpenWebView(WEB_URL, header, null, callbackmethod);

        NpWebViewController.IsBoundWebView(true);
        NpWebViewController.IsScrollWebView(true);
    }

    public void OnDestroy()
    {
        base.OnDestroy();
        // The view is closed before it is destroyed.
        NpWebViewController.CloseWebView();
        NpWebViewController.WebViewDestory();
    }

    private void callbackmethod(string value)
    {
        //callbackを受け取る
        if (value == "success")
        {
            Debug.Log("WEB OPENED OK!! : " + WEB_URL);
        }
        else if (value != "error")
        {
            //実際にガチャを回す場合
            var params_data = JsonFx.Json.JsonReader.Deserialize<System.Collections.Generic.Dictionary<string, object>>(value);
            string gachaid = params_data["gachaid???"].ToString();
            string gachaNum = params_data["gachaNum???"].ToString();
        }
    }


    //---------------------
    static private void StoneGachaOnce(int idx)
    {
        // One play per call; StoneGachaTen passes 10 instead.
        int num = 1;
        requestGachaGetList(idx, num);
    }

    static private void StoneGachaTen(int idx)
    {
        int num = 10;
        requestGachaGetList(idx, num);
    }

    static void requestGachaGetList(int id, int num)
    {
        // Fills an access parameter with the gacha id and the play count.
        APIAccessParameter s = new APIAccessParameter();
        s.m_nGachaId = id;
        s.m_nGachaPlayNum = num;
    }

    void gachaPlaySuccess()
    {
    }
    void gachaPlayError(Object obj)
    {
    }
}
