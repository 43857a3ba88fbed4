/*
 * Tab dialog with two high score panels. On wake, the first child of each tab's content has its
 * GUISelectPanelHighScore built in full, so both tabs are ready before any switch. Closing always
 * animates, and each tab change is logged.
 */
using UnityEngine;
using System;

public class HighScoreDialog : TabDialog
{
	protected override void Awake()
	{
		base.Awake();

		GameObject go0 = GetContent( 0 );
		GUISelectPanelHighScore panel0 = go0.transform.GetChild(0).gameObject.GetComponent<GUISelectPanelHighScore>();
		panel0.AllBuild();

		GameObject go1 = GetContent( 1 );
		GUISelectPanelHighScore panel1 = go1.transform.GetChild(0).gameObject.GetComponent<GUISelectPanelHighScore>();
		panel1.AllBuild();

	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
	}

	public override void ClosePanel(bool animation = true)
	{
		base.ClosePanel(true);
	}
	
	public override void SetTab(int i)
	{
		base.SetTab(i);
		
		Debug.Log("SetTab " + i);
	}
}
