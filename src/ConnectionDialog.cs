/*
 * Shows a modal wait indicator while network work runs: Show fades the dialog in over half a
 * second, and each frame Update spins the star graphic and cycles a row of dot objects. Update
 * closes the panel itself once the API layer stops blocking the UI and the socket flag is off, and
 * Close closes it on demand. The isClose flag stops Update from closing again after either path
 * has closed the panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class ConnectionDialog
/// 
/// 通信ダイアログクラス
/// </summary>
public class ConnectionDialog : CommonDialog {

    //ぐるぐるガイド
    [SerializeField]private GameObject goStar;

    //. だったりするガイド
    [SerializeField]private List<GameObject>	goDotlist;

    //トランザクション中で使っているかどうかのフラグ
    public bool UsingInSocke {set{this.usingInSocket = value;}}

    //閉じているかフラグ
    private bool isClose;

    //. を出すボーダー
    private float dotTimer;
    //. を出す数
    private int	 dotCnt;

    private bool usingInSocket = false;

    //くるくる回る速さ
    [SerializeField]private float rotationSpeed = 10f;

    public ConnectionDialog()
    {
        
    }
    
    protected override void Awake()
    {
        base.Awake();
    }
    
    protected override void InitChild(Transform tran)
    {
        base.InitChild(tran);
    }
    
    public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT, float cT, bool se)
    {
        // Removes earlier tweens so that a repeated Show does not leave an older fade running
        // against this one.
        Util.DeleteITween(gameObject);
        // The base show runs with zero times and no sound effect, because the fade from alpha 0 is
        // done by the iTween below.
        base.Show(f, sizeX, sizeY, 0, 0, false);
        Util.ChangeAlpha(gameObject, 0.0f, true);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1,
                                            "islocal", true,
                                            "time", 0.5f,
                                            "easeType", "linear",
                                            "onupdate", (System.Action<float>)((a) => {
                                                Util.ChangeAlpha(this.gameObject, a, true);
                                            })
                                           )
                      );
        isClose = false;
    }

    protected override void Update()
    {
        base.Update();
        // Subtracts rotationSpeed degrees each frame without using deltaTime, so the spin rate
        // follows the frame rate.
        goStar.transform.localRotation = Quaternion.Euler(new Vector3(goStar.transform.localRotation.eulerAngles.x, goStar.transform.localRotation.eulerAngles.y, (goStar.transform.localRotation.eulerAngles.z - rotationSpeed) % 360.0f));


        dotTimer += Time.deltaTime;
        if (dotTimer > 0.5f)
        {
            // With three dots, cnt cycles 0, 1, 2, 3, 0 every half second; a cnt of 2 turns on the
            // first two dots.
            int cnt = dotCnt % (goDotlist.Count + 1);

            int i = 0;
            foreach (GameObject go in goDotlist)
            {
                if (cnt > i) { go.SetActive(true); }
                else         { go.SetActive(false); }
                i++;
            }
            dotTimer = 0;
            dotCnt++;
        }

        // A true usingInSocket, set through UsingInSocke, keeps the dialog open during a socket
        // transaction even when APIAgent no longer blocks the UI.
        if (!APIAgent.Instance.IsBlockUI() && !isClose && !usingInSocket)
        {
            base.ClosePanel(true);
            isClose = true;
        }
    }
    
    public void Close()
    {
        base.ClosePanel(true);
        isClose = true;
    }
    
}
