/*
 * Shows a monster material icon. SetParam stores the id, square size and frame flag, then Reflesh
 * loads the texture named by the id padded to four digits (id 7 gives MonsterMaterial_0007).
 * Reflesh also sizes the texture and frame, and deactivates the frame when the flag is off.
 */
using UnityEngine;
public class UIMonsterMaterial : UIBase {
	[SerializeField]
	private UITexture Tex;
	[SerializeField]
	private UISprite  Waku;


	int m_iId;
	int m_iSize;
	bool m_bEnableWaku;
	
	/// <summary>
	/// 初期化.
	/// </summary>
	public void SetParam(int _id,int _size,bool _enableWaku = false){
		m_iId = _id;
		m_iSize = _size;
		m_bEnableWaku = _enableWaku;

		Reflesh();

	}

	void Reflesh(){

		Tex.mainTexture = AssetManager.LoadTexture( "Images/MonsterMaterials/MonsterMaterial_"+string.Format( "{0:D4}" ,m_iId ),1,1,TextureFormat.RGBA4444,false,false );
		Tex.width = m_iSize;
		Tex.height = m_iSize;

		if( m_bEnableWaku )
		{
			Waku.height =m_iSize;
			Waku.width = m_iSize;
		}
		else{
			Waku.gameObject.SetActive(false);
		}
	}
}
