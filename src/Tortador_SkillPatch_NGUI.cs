/*
 * NGUI-only form of Tortador_SkillPatch. It reads a UILabel each frame, derives a skill code
 * through Misc.AdjusDescriptionForSkillIcon, and keeps an icon as a sibling of the label instead
 * of a child. The icon is placed and scaled from the label when created. It is destroyed when the
 * text is empty or has neither a code nor a leading space. Its UITexture gets the skill_NN texture
 * whenever the code changes.
 */
using UnityEngine;
using System;

/// <summary>
/// NGUI versiom
/// </summary>
public class Tortador_SkillPatch_NGUI : MonoBehaviour {
	public GameObject		goIcon;
	public UILabel			pTextMesh;
	
	public int				skillCode;
	public Tortador_SkillPatch.eSKILLCODE	skillEnum;
	private Vector3			vPatchPos	= new Vector3(0f, 1.2f, -1f);					//<! skillアイコン貼り付け位置
	private Vector3			vPatchScale	= new Vector3(5.5f, 1.1f, 1f);						//<! skillアイコン貼り付け大きさ
	
	private int	m_sCodePrev = -1;
	private int	m_sDEBUG_CODE = 2;
	
	// Use this for initialization
	public void Awake () {
		pTextMesh = transform.GetComponent<UILabel>();
	}
	
	public void OnDestroy(){
	}
	
	// Update is called once per frame
	public void Update () {
		string		sOutText = string.Empty;
		string		sInString = string.Empty;
		
		// テキストメッシュとかとってくる
		if(pTextMesh!=null){
			sInString = pTextMesh.text;
		}
		
		skillCode = 0;
		sOutText = Misc.AdjusDescriptionForSkillIcon(sInString,out skillCode);
		skillEnum = (Tortador_SkillPatch.eSKILLCODE)skillCode;
		
		// skillCode　にSkillIdが入っている
		if(sInString == null || sInString.Length == 0){
			if(goIcon != null){
				Destroy(goIcon);				//!< GameObject Icon
				goIcon = null;
				// Resetting the cached code lets the next icon receive its texture even if the
				// skill code is unchanged.
				m_sCodePrev = -1;
			}
		}else{
			// skillCodeが正の値、または先頭が空白(全角/半角)ならアイコンを表示する
			if(skillCode > 0 ||
				sInString[0] == ' ' ||
				sInString[0] == '　' 
			){
				if(goIcon == null){
					string	sPath;
					sPath = "Images/SkillTmp/TortadorSkillIcon_NGUI";	
					
					UnityEngine.Object	m_Res = Resources.Load(sPath, typeof(GameObject));
					if(m_Res == null){
						Debug.Log("--[TortadorSkillPatch] Failed Load : " + sPath);
						return;
					}
					// Skill Icon Attach to Skill Comment
					goIcon = (GameObject)Instantiate(m_Res);						//!< GameObject Icon
					goIcon.transform.parent = transform.parent;
					// Placed by offset from the label in the shared parent's space, not attached
					// to the label, so later label moves do not carry the icon along.
					goIcon.transform.localPosition = transform.localPosition + vPatchPos;		//!< 距離
					
					Vector3 vScale = transform.localScale;
					// Scales component by component: a label scale of (20, 20, 1) gives an icon
					// scale of (110, 22, 1).
					vScale.x *= vPatchScale.x;
					vScale.y *= vPatchScale.y;
					vScale.z *= vPatchScale.z;
					goIcon.transform.localScale = vScale;
				}
			}else{
				if(goIcon != null){
					Destroy(goIcon);
					goIcon = null;
					m_sCodePrev = -1;
				}
			}
			
		}
		
		
		// メッセージ指定
		if(pTextMesh != null){
			if(skillCode > 0){
				pTextMesh.text = sOutText;											//!< スキル名Label(正規化後)を入れる
				
				
				// スキル表示用テクスチャ
				if(goIcon != null && m_sCodePrev != skillCode){
					string sPath = string.Format("Images/SkillTmp/skill_{0:00}",skillCode);
					Texture tex = (Texture2D)Resources.Load( sPath , typeof(Texture));
					if(tex == null){
						Debug.Log("--[TortadorSkillPatch] nullTexture =" + sPath);
					}else{
						// Requires the loaded prefab to carry a UITexture component.
						goIcon.GetComponent<UITexture>().mainTexture = tex;
						m_sCodePrev = skillCode;
					}
				}
			}
		}
	}
	
}
