/*
 * Reads the badge counts, already as strings, from myPageStatus in the master data manager and
 * shows or hides each badge. The panel mission refresh updates only the present and panel mission
 * badges. Fading calls FadeIn or FadeOut on every WorldTopIcon below this object, found anew on
 * each call, and the navi is closed only while it is active.
 */
using UnityEngine;

/// <summary>
/// ワールド選択画面の上に出るアイコン群（お知らせ IconInfo・プレゼント IconPresent・パネルミッションなど、
/// 子の WorldTopIcon）。バッジにはマイページ情報の件数を出す。WorldSelectMain と GUIScreenPanelMission が使う。
/// </summary>
public class UIWorldTop : MonoBehaviour
{
	// 地球（WorldSelectMain が回すオブジェクト）
	[HideInInspector]
	public GameObject EarthObj = null;

	// ワールドナビ（押すと出るアイコンの輪）
	[SerializeField]
	private UIWorldTopNavi WorldNavi = null;

	// バッジ
	[SerializeField]
	private GameObject InfoBadgeBase = null;			// お知らせ
	[SerializeField]
	private GameStringsFont InfoBadgeNum = null;
	[SerializeField]
	private GameObject PresentBadgeBase = null;			// プレゼント
	[SerializeField]
	private GameStringsFont PresentBadgeNum = null;
	[SerializeField]
	private GameObject PanelMissionBadgeBase = null;	// 受け取れるパネルミッション報酬
	[SerializeField]
	private GameStringsFont PanelMissionBadgeNum = null;

	// バッジ更新
	public void UpdateIcon()
	{
		MyPageStatus status = masterDataManager.Instance.userEtcData.myPageStatus;
		UpdateBadge(InfoBadgeBase, InfoBadgeNum, status.NumInfoForDisp);
		UpdateIconPanelMission();
	}

	// パネルミッションの報酬を受け取ったあと（報酬はプレゼントBOXへ入る）
	public void UpdateIconPanelMission()
	{
		MyPageStatus status = masterDataManager.Instance.userEtcData.myPageStatus;
		UpdateBadge(PresentBadgeBase, PresentBadgeNum, status.NumPrizeForDisp);
		// NumPanelMission is turned into a string, so a count of 0 becomes "0" and hides its
		// badge.
		UpdateBadge(PanelMissionBadgeBase, PanelMissionBadgeNum, status.NumPanelMission.ToString());
	}

	public void UpdateFadeInIcons()
	{
		// Badges are refreshed first so the icons fade in with current numbers.
		UpdateIcon();
		foreach (WorldTopIcon icon in GetComponentsInChildren<WorldTopIcon>())
		{
			icon.FadeIn();
		}
	}

	public void FadeOutIcons()
	{
		foreach (WorldTopIcon icon in GetComponentsInChildren<WorldTopIcon>())
		{
			icon.FadeOut();
		}
	}

	/// <summary>
	/// 出ているワールドナビを閉じる。InNextScene は UIWorldTopNavi.FadeOut と同じ（false なら同じ画面に残る）。
	/// </summary>
	public void DeactivateWorldNaviCallScript(bool InNextScene)
	{
		if (WorldNavi != null && WorldNavi.gameObject.activeSelf)
		{
			WorldNavi.FadeOut(InNextScene);
		}
	}

	// 件数が空か 0 ならバッジを消す
	private void UpdateBadge(GameObject InBadgeBase, GameStringsFont InBadgeNum, string InNum)
	{
		// Only an empty string or exactly "0" hides a badge; "00" or null still shows it. The text
		// is written only when the badge is shown, so a hidden badge keeps its last number.
		bool show = !(InNum == string.Empty || InNum == "0");
		if (InBadgeBase != null)
		{
			InBadgeBase.SetActive(show);
		}
		if (show && InBadgeNum != null)
		{
			InBadgeNum.text = InNum;
		}
	}
}
