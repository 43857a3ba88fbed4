/*
 * Shows the static plusTotal, which callers set before Show, as a "+N" label. Awake finds the
 * label by looking under direct children named PanelWhite for a child named PLUS_TOTAL_NUM.
 */
using UnityEngine;

public class MonsterEnhancePlusDialog : CommonDialog {
    public static int plusTotal = 0;

    private GameStringsFont gsfPLUS_TOTAL_NUM;

    protected override void Awake()
    {
        base.Awake();

        foreach(Transform tf0 in gameObject.transform)
        {
            if(tf0.name == "PanelWhite")
            {
                foreach(Transform tf1 in tf0)
                {
                    if(tf1.name == "PLUS_TOTAL_NUM")
                    {
                        gsfPLUS_TOTAL_NUM = tf1.gameObject.GetComponent<GameStringsFont>();
                    }
                }
            }
        }
    }


    public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
    {
        base.Show(f, sizeX, sizeY, aT);

        // プラス値表示
        if(null != gsfPLUS_TOTAL_NUM)
        {
            // Values above 99 display as 99, so 120 shows "+99" and 7 shows "+7".
            int plusTotalDisp = plusTotal;
            if(99 < plusTotal) { plusTotalDisp = 99; }
            gsfPLUS_TOTAL_NUM.text = "+"+plusTotalDisp.ToString();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected override void Update()
    {
        base.Update();
    }
}
