/*
 * On Awake, logs the selected world's index and loads a fixed texture onto the picture. The page
 * index resets to zero both on Awake and on each ShowGUI. The close button hides the picture
 * before closing the panel.
 */
using UnityEngine;

public class WorldClearBonusMonsterInfoDialog : CommonDialog
{
	[SerializeField] private GameObject Pic;
	[SerializeField] private GameObject CloseButton;

	[SerializeField] private exSprite PicImage;

	private int m_iPageIndex;
	private float PicW = 630.0f;

	protected override void Awake()
	{
		base.Awake ();

		string picturePath = string.Empty;

		Debug.Log( "WorldClearBonusMonsterInfoDialog - world_id : " + masterDataManager.Instance.getWorldIndexFromWorldId( GameManager.instance.SelectWorldId ) );

		picturePath = "Images/WorldClearBonusMonsterInfo/WorldClearBonusMonsterInfo_04";	// テストテクスチャ

		// The path is fixed here and does not depend on the logged world index.
		PicImage.renderer.material.mainTexture = AssetManager.LoadTexture( picturePath, 1, 1, TextureFormat.RGBA4444, false, false );

		m_iPageIndex = 0;
	}

	public override void ShowGUI()
	{
		base.ShowGUI ();
		m_iPageIndex = 0;
	}

	public void PushCloseButton()
	{
		Pic.SetActive(false);
		
		ClosePanel();
	}
}
