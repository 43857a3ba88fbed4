/*
 * Plays the tutorial after a world is cleared. Awake creates the tutorial object and publishes the
 * static instance. Start chooses a script by world index and clear phase and downloads its asset
 * bundle while a dialog is shown. FinishDownload then closes the dialog, loads the text and starts
 * the script. An "end" step deletes the downloaded file, lowers the barrier, destroys the
 * component and sends EndClearEvent to the game object, and OnDestroy removes the tutorial object.
 */
using UnityEngine;
using System.Collections.Generic;

using JsonFx.Json;

public class GUITutorialWorldClear : GUITutorialScriptBase
{
    // 変数

    public static GUITutorialWorldClear instance;

    //ファイルパス
    string path = "WorldClear/";
    string str = string.Empty;

    // 関数


    protected override void Awake(){
        GUIMain.CreateTutorialObject();
        instance = this;
        base.Awake();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GUIMain.DeleteTutorialObject();
    }

    /*
	 * @fn
	 * マスターデータからチュートリアルを設定し、すぐにチュートリアルを進行する。
	 */
    protected override void Start()
    {
        base.Start();

        //オブジェクト設定
        InitWorldObject();
        tb.BarrierActive = true;


        //テキスト
        if (masterDataManager.Instance.userTemporary.m_nWorldTopClearPhase == 3)
        {
            // Phase 3 selects _1 and any other phase selects _2. For example, world index 2 in
            // phase 3 downloads WorldClear/WorldClear2_1.unity3d.
            str = "WorldClear" + masterDataManager.Instance.getWorldIndexFromWorldId(GameManager.instance.SelectWorldId) + "_1";
        }
        else
        {
            str = "WorldClear" + masterDataManager.Instance.getWorldIndexFromWorldId(GameManager.instance.SelectWorldId) + "_2";
        }
        Debug.Log("loadScript:" + path + str);


        GUIMain.ShowCommonDialog(null, "FakeDialog");

        List<string> al = new List<string>();
        al.Add(path + str + ".unity3d");
        // FinishDownload is named by string and called on this game object when the download ends.
        masterDataManager.Instance.AssetBundleDownloadForVolatile(al, this.gameObject, "FinishDownload");
    }

    private void FinishDownload()
    {
        if (FakeDialog.s_Instance != null)
        {
            FakeDialog.s_Instance.ClosePanel(true);
        }

        StartCoroutine(AssetManager.St_LoadGameObjectAsync(path + str , str, ( UnityEngine.Object obj) =>
        {
            TextAsset ta = obj as TextAsset;
            InitScript(ta.text);
            tb.StarcyAnimEnable = true;
            NextScript();
        }));
    }


    private void InitWorldObject()
    {
        Vector3 pos = tb.goStarcy.transform.position;
        // Sets both the character and the balloon to depth 300.
        pos.z = 300;
        tb.goStarcy.transform.position = pos;
        pos = tb.goFukidashi.transform.position;
        pos.z = 300;
        tb.goFukidashi.transform.position = pos;
    }

    /*
	 * @fn
     * チュートリアルスクリプトを次の段階に進める
	 */
    protected override bool ProcScript(SingleScript ss)
    {
        Debug.Log("proc:" + ss.tag);
        switch (ss.tag)
        {
            case "end": return EndTagAction(ss);
        }

        return base.ProcScript(ss);
    }

    protected override void NextScript()
    {
        base.NextScript();
    }




    // グローバルTag Action

    private bool EndTagAction(SingleScript ss)
    {
		AssetManager.DeleteFile(path + str);
        //イベント_有効化
        tb.BarrierActive = false;
        // Destroy is deferred to the end of the frame and removes only this component, so the
        // SendMessage below still reaches the game object.
        Destroy(this);

        base.gameObject.SendMessage("EndClearEvent");
		return false;
    }
}
