/*
 * Shows a hint image that is downloaded as an asset bundle. Awake opens a wait dialog and
 * downloads imagePath plus .unity3d, naming FinishDownload on this object as the callback.
 * FinishDownload loads the texture into a new material, sizes the sprite to the texture, and
 * closes the wait dialog. The close button deletes the downloaded file before closing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// LIFEヒント画像ダイアログ.
/// </summary>
public class LifeHintDialog : CommonDialog
{
	// インスペクターで情報をセットする必要がある変数--------------------------------------
    [SerializeField] GameObject image;
    [SerializeField] string imagePath;
	//-------------------------------------------------------------------------------------

	protected override void Awake()
    {
        base.Awake();

		// CommonDialog起動から設定するまでのウェイトビジュアルをセットする為のダイアログを立ち上げる
        GUIMain.ShowCommonDialog(null, "FakeDialog", true);
        List<string> listAssetName = new List<string>();
        // The bundle name is the inspector path with .unity3d added, so imagePath must be set
        // without that extension.
        listAssetName.Add(imagePath + ".unity3d");
		masterDataManager.Instance.AssetBundleDownloadForVolatile(listAssetName, base.gameObject, "FinishDownload");
    }

    protected override void InitChild(Transform tran)
    {
        base.InitChild(tran);
    }

    public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
    {
        base.Show(f, sizeX, sizeY, aT);
    }

    private void FinishDownload()
    {
        Texture tex = AssetManager.LoadTexture(imagePath, 1, 1, TextureFormat.RGBA4444, false, false);
        // Copying the shared material means the new texture changes only this image, not other
        // renderers that share the material.
        Material mat = new Material(image.renderer.sharedMaterial);
        mat.mainTexture = tex;
        image.renderer.material = mat;
        exSprite sprite = image.GetComponent<exSprite>();
        // Without an exSprite, the texture is still applied but no size is changed.
        if (sprite != null) {
            sprite.width = tex.width;
            sprite.height = tex.height;
        }
		// ウェイトビジュアルのダイアログを閉じる
        if (FakeDialog.s_Instance != null) {
            FakeDialog.s_Instance.ClosePanel(true);
        }
    }

    public void OnBtnClose()
    {
        // The file is deleted before the panel closes, so the image is fetched again the next time
        // the dialog opens.
        AssetManager.DeleteFile(imagePath);
        ClosePanel();
    }
}
