/*
 * Lists up to four summon dungeons that have not yet closed, stacked downward from verticalBorder.
 * Their time left is measured against Time.time. ListChange drops the first entry, tweens the rest
 * up by one row, and shows the common dialog once none remain.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/****************
 ステージ選択召喚クエ
 ****************/

public class GUISelectPanelStageSummon : GUISelectPanelParts
{

    public List<GUIListPartsStageSummon> stageParts;
    /// <summary>
    /// Row pitch set by AllBuild; ListChange moves parts by this amount.
    /// </summary>
    private float partH = 0.0f;


    public bool initLocation { get; set; }

    protected override void Awake()
    {
        base.Awake();
    }

    public void ListChange()
    {
        if (stageParts.Count <= 0)
            return;

        stageParts.RemoveAt(0);




        foreach (GUIListPartsStageSummon part in stageParts)
        {
            if (null != part.gameObject)
            {
                // A positive y of one row moves each remaining part up into the slot above it over
                // one second.
                iTween.MoveAdd(part.gameObject, iTween.Hash("y", partH, "time", 1.0f));
            }
        }

        // 残り０なら強制ダイアログ
        if (stageParts.Count <= 0)
            GUIMain.ShowCommonDialog(null, "AdventBossEscapeDialog", true);
    }

    public void AllBuild(SummonDungeonInfo[] datas)
    {
        InitBuid();
        stageParts.Clear();
        // partsCount counts every entry, including ones skipped below as closed or beyond the
        // fourth.
        partsCount = datas.Length;

        // コライダーチェック
        if (selectCollider != null)
        {
            partH = selectCollider.height + verticalMargin;

            float y = verticalBorder;

            float x = 0.0f;


            int i = 0;
            foreach (SummonDungeonInfo summonDungeonInfo in datas)
            {
                // Time left minus the seconds since GetTime. E.g. 600 minus (400 - 100) leaves
                // 300, so the entry is shown; at 0 or less it is skipped.
                int remainingTime = summonDungeonInfo.CloseRemainingTime - (int)(Time.time - summonDungeonInfo.GetTime) ;
                if (remainingTime <= 0 )
                    continue;
                GameObject partPanel = AddBuidPart(false);
                partPanel.name = " (" + i.ToString() + ")";
                // i counts only parts actually built, so the four-entry cap below applies to
                // visible entries, not to skipped ones.
                i++;
                partPanel.transform.localPosition = new Vector3(x, y, -5.0f);
                GUIListPartsStageSummon partsStage = partPanel.GetComponent<GUIListPartsStageSummon>();
                if (partsStage != null)
                {
                    partsStage.panel = this;
                    partsStage.SummonDungeonInfo = summonDungeonInfo;
                    stageParts.Add(partsStage);
                }
                y -= partH;

                // 最大表示数は４つ5つめは表示しない
                if (i >= 4)
                    break;
            }
        }
    }
}
