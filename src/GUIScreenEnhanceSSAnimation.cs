/*
 * Waits for a time that grows with the number of fed monsters. It then opens the information
 * dialog for the enhanced monster, which it finds by mainMonsterUniqueID. When that dialog closes,
 * it returns to the composition screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// モンスター強化 (合成) の演出画面 ("UIMonsterEnhanceSSAnimation")。呼ぶ側が強化前の値
/// (before*) と、強化するモンスター、食べさせるモンスター (monsterIDs) を入れてから画面を頼む。
/// 演出の後、強化したモンスターの情報ダイアログ (UIMonsterInformationDLG) を開き、
/// ダイアログは強化前の値と比べてスキルや上限の上がりを見せる。閉じると合成の画面に戻る。
/// </summary>
public class GUIScreenEnhanceSSAnimation : GUIScreen
{
	public static int mainMonsterID = 0;
	public static int mainMonsterUniqueID = -1;
	public static List<int> monsterIDs = new List<int>();
	public static int beforeLevel = 0;
	public static int beforeExp = 0;
	public static int beforePLUS = 0;
	public static int beforeSkillId = 0;
	public static int beforeSkillLevel = 0;

	/// <summary>
	/// 演出の長さ (秒)。食べさせるモンスターが多いほど少し長くなる。
	/// </summary>
	public float animeTime = 2.0f;
	public float animeTimePerMonster = 0.2f;

	public override void ShowGUI()
	{
		base.ShowGUI();
		StartCoroutine(PlayEnhance());
	}

	private IEnumerator PlayEnhance()
	{
		// Example: 5 fed monsters give 2.0 + 0.2 × 5 = 3.0 seconds, and a null list counts as
		// none.
		float wait = animeTime + animeTimePerMonster * (monsterIDs != null ? monsterIDs.Count : 0);
		float end = Time.time + wait;
		// The wait uses Time.time, so a changed time scale stretches or shortens it.
		while (Time.time < end) {
			yield return null;
		}
		EndEnhance();
	}

	private void EndEnhance()
	{
		GUIScreenMonsterInfoDLG.monsterView = MonsterManager.GetMonsterDataByUnique(mainMonsterUniqueID);
		GUIMain.ShowCommonDialog(ReturnToComposition, "UIMonsterInformationDLG", true);
	}

	private void ReturnToComposition(int i)
	{
		// The dialog's result value is ignored, so any close leads back to composition.
		GUIMain.ReqScreen("UIMonsterComposition", true);
	}
}
