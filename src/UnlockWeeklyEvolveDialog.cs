/*
 * On Awake, loads the texture at the inspector path onto the image object. The other overrides
 * just forward to the base dialog.
 */
using UnityEngine;
using System;

public class UnlockWeeklyEvolveDialog : CommonDialog
{
	[SerializeField] private GameObject image;
	[SerializeField] private string imagePath;

	//////////////////////////////////////////////////////////////////

	protected override void Awake()
	{
		base.Awake ();
		GUIScreenStageCommon.SetMainTexture(image, imagePath);
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
	}
}
