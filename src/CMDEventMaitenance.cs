/*
 * Shows the maintenance message from the world quest master data, with one of two buttons
 * depending on the static isEventTop flag.
 */
using UnityEngine;
using System;


/// <summary>
///イベント開催前メンテナンス
/// </summary>
public class CMDEventMaitenance : CommonDialog
{
	[SerializeField]private GameStringsFont fontMain;
	[SerializeField]private GameObject worldButton;
	[SerializeField]private GameObject closeButton;

	public static bool isEventTop = false;

	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);

		fontMain.text = masterDataManager.Instance.worldQuestData.MaintenanceString;
		
		// Both buttons are hidden first, so exactly one is active once the flag is checked.
		worldButton.SetActive(false);
		closeButton.SetActive(false);

		if(isEventTop)		worldButton.SetActive(true);
		else closeButton.SetActive(true);
	}
}
