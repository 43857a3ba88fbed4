/*
 * Shows a world-clear reward. Callers set the static sGoalId before the dialog is shown. InitChild
 * captures the image and title children by name, and Show fills both from sGoalId.
 */
using UnityEngine;
using System;

/// <summary>
/// //! WorldClear 報酬の表示
/// </summary>
public class WorldClearDialog : CommonDialog
{
	// 表示時に必要なデータ
	public static int sGoalId = 0;

	GameObject pGoalImage = null;
	exSpriteFont pTitletext = null;


	protected override void Awake()
	{
		base.Awake();
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		if (tran.name == "IMAGE")
		{
			pGoalImage = tran.gameObject;
		}
		else if (tran.name == "TXT_TITLE")
		{
			pTitletext = tran.gameObject.GetComponent<exSpriteFont>();
		}
	}
						
	// ダイアログを表示するとき
	public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);

		if (pGoalImage != null)
		{
			// The id is padded to two digits: 3 gives "worldclear_03", 12 gives "worldclear_12"
			// and 123 gives "worldclear_123".
			string texturePath = string.Format("Images/WorldClear/worldclear_{0:00}", sGoalId);
			pGoalImage.renderer.material.mainTexture = AssetManager.LoadTexture(texturePath, 1, 1, TextureFormat.RGBA4444, false, false);
		}
		if (pTitletext != null)
		{
			// Uses the same sGoalId as the image, so changing it between shows changes both.
			pTitletext.text = "ワールド" + sGoalId + "クリア報酬";
		}
	}

	protected override void Update()
	{
		base.Update();
	}
}
