/*
 * Drives the normal/rare tab header above the gacha web view. SetUIRare flips four button objects
 * so that one of each On/Off pair is shown. The tab handlers set that state and pass their URL to
 * Open on the GUIGachaWeb found on goGuiGachaWeb, which stores it in GachaUrl. The log button
 * opens the history page through OpenWebDialog instead.
 */
using UnityEngine;

public class GUIGachaWebHeader : GameBehaviour
{
	[SerializeField]
	private GameObject goBtnNormalOn;
	[SerializeField]
	private GameObject goBtnNormalOff;
	[SerializeField]
	private GameObject goBtnRareOn;
	[SerializeField]
	private GameObject goBtnRareOff;

	[SerializeField]
	private GameObject goGuiGachaWeb;
	[SerializeField]
	private GameStringsFont gsfNormalText;
	[SerializeField]
	private GameStringsFont gsfRareText;

	/// <summary>
	/// true shows the rare On button and the normal Off button; false shows the opposite pair.
	/// </summary>
	public void SetUIRare(bool _flag)
	{
		goBtnNormalOn.SetActive(!_flag);
		goBtnNormalOff.SetActive(_flag);
		goBtnRareOn.SetActive(_flag);
		goBtnRareOff.SetActive(!_flag);
	}

	public void OnBtnLog()
	{
		//アラート
		GUIGachaWeb w = this.goGuiGachaWeb.GetComponent<GUIGachaWeb>();
		w.OpenWebDialog(APIAgent.Instance.GetUrlForGachaHistory(), "ガチャ履歴");
	}

	public void OnBtnNormal()
	{
		this.SetUIRare(false);

		string url = APIAgent.Instance.GetUrlForGachaTopNormal();
		GUIGachaWeb w = this.goGuiGachaWeb.GetComponent<GUIGachaWeb>();
		w.Open(url);
	}

	public void OnBtnRare()
	{
		this.SetUIRare(true);

		string url = APIAgent.Instance.GetUrlForGachaTopRare();
		GUIGachaWeb w = this.goGuiGachaWeb.GetComponent<GUIGachaWeb>();
		w.Open(url);
	}
}
