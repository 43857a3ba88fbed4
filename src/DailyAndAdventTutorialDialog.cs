/*
 * Shows a three-page tutorial with downloaded images. Awake opens the "FakeDialog" wait dialog and
 * requests three asset bundles. The download manager then calls FinishDownload, which closes the
 * wait dialog if it still exists, loads a texture into each page sprite and refreshes the paging.
 * Each Next slides the Pic strip left by one page width, and SetInfo updates the page indicators
 * and shows the close button only on the last page. Closing deletes the downloaded image files.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyAndAdventTutorialDialog : CommonDialog
{
    [SerializeField]
    private GameObject Pic;
    [SerializeField]
    private GameObject CloseButton;
    [SerializeField]
    private GameObject NextButton;
    [SerializeField]
    private exSprite Part1;
    [SerializeField]
    private exSprite Part2;
    [SerializeField]
    private exSprite Part3;

    [SerializeField]
    private exSprite Pic1;
    [SerializeField]
    private exSprite Pic2;
    [SerializeField]
    private exSprite Pic3;

	/// <summary>
	/// The width of one page: page n sits at x = -630 * n, so page 2 sits at -1260.
	/// </summary>
	private float PicW = 630.0f;
	private int m_iPageIndex;

	private List<string> pathList;

	public DailyAndAdventTutorialDialog()
	{
		// The bundle paths carry the .unity3d extension, while LoadTexture and DeleteFile use the
		// same paths without it.
		List<string> pE = new List<string>();
		pE.Add("Images/DailyAndAdventTutorial/DailyAndAdventTutorial_01.unity3d");
		pE.Add("Images/DailyAndAdventTutorial/DailyAndAdventTutorial_02.unity3d");
		pE.Add("Images/DailyAndAdventTutorial/DailyAndAdventTutorial_03.unity3d");

		pathList = pE;
	}
	
	protected override void Awake()
    {
        base.Awake();
		//通信.
        GUIMain.ShowCommonDialog(null, "FakeDialog", true);
		Download();
		m_iPageIndex = 0;
	}
	private void Download()
	{
		// FinishDownload is passed by name and invoked on this gameObject, so renaming that
		// private method breaks the callback.
		masterDataManager.Instance.AssetBundleDownloadForVolatile(pathList, base.gameObject, "FinishDownload");
	}
	
	private void FinishDownload()
	{
		//すでにFake解放されていたらClosePanelは行わない.
		if(FakeDialog.s_Instance != null)
		{
			FakeDialog.s_Instance.ClosePanel();
		}
		
		string path = string.Empty;
		//ダウンロード画像の用意
		path = "Images/DailyAndAdventTutorial/DailyAndAdventTutorial_01";
		Pic1.renderer.material.mainTexture = AssetManager.LoadTexture(path, 1, 1, TextureFormat.ARGB32, false, false);
		path = "Images/DailyAndAdventTutorial/DailyAndAdventTutorial_02";
		Pic2.renderer.material.mainTexture = AssetManager.LoadTexture(path, 1, 1, TextureFormat.ARGB32, false, false);
		path = "Images/DailyAndAdventTutorial/DailyAndAdventTutorial_03";
		Pic3.renderer.material.mainTexture = AssetManager.LoadTexture(path, 1, 1, TextureFormat.ARGB32,false,false);

		SetInfo();
	}
	
	public override void ShowGUI()
	{
		base.ShowGUI();
		
		m_iPageIndex = 0;
		SetInfo();
	}

	public void PushNextButton()
	{
		Next();
	}

	public void PushCloseButton()
	{
		Pic.SetActive(false);
		AssetManager.DeleteFile("Images/DailyAndAdventTutorial/DailyAndAdventTutorial_01");
		AssetManager.DeleteFile("Images/DailyAndAdventTutorial/DailyAndAdventTutorial_02");
		AssetManager.DeleteFile("Images/DailyAndAdventTutorial/DailyAndAdventTutorial_03");
		ClosePanel();
	}

	private void Next()
	{
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SCROLL);
        // 既に再生されていたら強制終了
        iTween component = Pic.GetComponent<iTween>();
		if (null != component)
		{
			// Stops a slide that is still running so quick taps do not stack tweens; the MoveTo
			// target is absolute, so the strip still lands on the right page.
			Destroy(component);
		}
        // The index is not clamped here; SetInfo hides NextButton on page 2, which keeps taps from
        // pushing it further.
        ++m_iPageIndex;
		iTween.MoveTo(Pic,
			iTween.Hash("x", PicW * -1.0f * m_iPageIndex
			, "time", 0.5f));
		SetInfo();
	}
	
	private void SetInfo()
	{
		// Only pages 0 to 2 are handled; any other index leaves the buttons and indicators as they
		// were.
		switch (m_iPageIndex)
		{
		case 0:
			CloseButton.SetActive(false);
			NextButton.SetActive(true);
			Ex2DUtil.ChangeSpriteExSprite(Part1 ,"CommonUI01_Paging_on");
			Ex2DUtil.ChangeSpriteExSprite(Part2 ,"CommonUI01_Paging_off");
			Ex2DUtil.ChangeSpriteExSprite(Part3 ,"CommonUI01_Paging_off");
			break;
		case 1:
			CloseButton.SetActive(false);
			NextButton.SetActive(true);
			Ex2DUtil.ChangeSpriteExSprite(Part1 ,"CommonUI01_Paging_off");
			Ex2DUtil.ChangeSpriteExSprite(Part2 ,"CommonUI01_Paging_on");
			Ex2DUtil.ChangeSpriteExSprite(Part3 ,"CommonUI01_Paging_off");
			break;
		case 2:
			CloseButton.SetActive(true);
			NextButton.SetActive(false);
			Ex2DUtil.ChangeSpriteExSprite(Part1 ,"CommonUI01_Paging_off");
			Ex2DUtil.ChangeSpriteExSprite(Part2 ,"CommonUI01_Paging_off");
			Ex2DUtil.ChangeSpriteExSprite(Part3 ,"CommonUI01_Paging_on");
			break;
		}
	}
}
