/*
 * Each frame, reads a skill description from a TextMesh or a UILabel and passes it through
 * Misc.AdjusDescriptionForSkillIcon to get adjusted text and a skill code. It keeps an icon child
 * in step with the result. The icon prefab is loaded and attached when the code is positive or the
 * text starts with a half-width or full-width space, and destroyed otherwise. When the code is
 * positive, the adjusted text is written back and the icon texture is swapped to match the code.
 */
using UnityEngine;
using System;

/// <summary>
/// フォント新造改定で正しく描画されるのであれば不要
/// </summary>
public class Tortador_SkillPatch : MonoBehaviour {
	public GameObject		goIcon;
	public TextMesh			pTextMesh;
	public int				skillCode;
	public eSKILLCODE		skillEnum;
	[SerializeField]
	private bool			isNGUI;		//!< NGUIベースのオブジェクト
	public UILabel			m_UILabel;
	public float			param_Size = 1.0f;

	// スケールを固有で大きくしとく

	public enum eSKILLCODE
	{
		/// <summary>
		/// Values run from ERROR at 0 to WEAKEN at 12, with MAX at 13; skillEnum is a plain cast,
		/// so codes outside this range give unnamed values.
		/// </summary>
		ERROR = 0,
		ATTACK_ALL,
		ATTACK_SINGLE ,
		DRAIN_ALL,
		DRAIN_SINGLE,
		PUZZLE,
		POWERUP ,
		RECOVER ,
		GUARD ,
		TIME,
		OVERLAP_OK,
		OVERLAP_NO,
		WEAKEN,

		MAX,
	};
	
	private int	m_sCodePrev = -1;
	private int	m_sDEBUG_CODE = 2;
	
	public Tortador_SkillPatch(){
	}
	
	// Use this for initialization
	public void Awake () {

		pTextMesh  = transform.GetComponent<TextMesh>();
		m_UILabel = transform.GetComponent<UILabel>();
		
	}
	
	public void OnDestroy(){
	}
	
	// Update is called once per frame
	public void Update () {
		string	sOutText = string.Empty;
		string	sInString = string.Empty;

		// テキストメッシュとかとってくる
		if(pTextMesh!=null){
			sInString = pTextMesh.text;
		}else if(m_UILabel){
			sInString = m_UILabel.text;
		}
		
		skillCode = 0;
		// Because the adjusted text is written back below, this output becomes the next frame's
		// input.
		sOutText = Misc.AdjusDescriptionForSkillIcon(sInString,out skillCode);
		skillEnum = (eSKILLCODE)skillCode;
		
		if(sInString == null || sInString.Length == 0){
			if(goIcon != null){
				Destroy(goIcon);
				goIcon = null;
			}
		}else{
			// skillCodeが正の値、または先頭が空白(全角/半角)ならアイコンを表示する
			if(skillCode > 0 ||
				sInString[0] == ' ' ||
				sInString[0] == '　' 
			){
				if(goIcon == null){
					string	sPath;
					if(isNGUI){
						sPath = "Images/SkillTmp/TortadorSkillIcon_NGUI";	
					}else{
						sPath = "Images/SkillTmp/TortadorSkillIcon";
					}
					UnityEngine.Object	m_Res = Resources.Load(sPath, typeof(GameObject));
					if(m_Res == null){
						Debug.Log("--[TortadorSkillPatch] Failed Load : " + sPath);
						// A failed load leaves goIcon null, so loading is retried next frame and
						// the rest of this frame is skipped.
						return;
					}
					goIcon = (GameObject)Instantiate(m_Res);
					if(isNGUI){
						// NGUI icons go on the layer named Camera2, and their depth is copied from
						// this object's widget so both draw at the same depth.
						goIcon.layer  = LayerMask.NameToLayer("Camera2");
					}
					goIcon.transform.parent = transform;
					goIcon.transform.localPosition = Vector3.zero;
					
					// NGUIの場合は描画順を揃える
					UIWidget widgetIcon = goIcon.GetComponent<UIWidget>();
					UIWidget thisPlateWidget = this.gameObject.GetComponent<UIWidget>();
					if(thisPlateWidget != null && widgetIcon != null){
						widgetIcon.depth = thisPlateWidget.depth;
					}
					
					// Resets the texture cache so a new icon gets its texture even when the code
					// has not changed.
					m_sCodePrev = 0;
				};
			}else{
				if(goIcon != null){
					Destroy(goIcon);
					goIcon = null;
				}
			}

		}
		
		// スケーリング
		if(goIcon != null){
			Vector3 vs = new Vector3(param_Size,param_Size,1.0f);
			goIcon.transform.localScale = vs;
		}
		
		// メッセージ指定
		if(pTextMesh != null || m_UILabel != null){
			if(skillCode > 0){
				if(pTextMesh != null){
					pTextMesh.text = sOutText;
				}else if(m_UILabel != null){
					m_UILabel.text = sOutText;
				}
							
				// スキル表示用テクスチャ
				if(goIcon != null && m_sCodePrev != skillCode){
					// The code is padded to two digits: code 7 loads skill_07 and code 12 loads
					// skill_12.
					string sPath = string.Format("Images/SkillTmp/skill_{0:00}",skillCode);
					Texture tex = (Texture2D)Resources.Load( sPath , typeof(Texture));
					if(tex == null){
						Debug.Log("--[TortadorSkillPatch] nullTexture =" + sPath);
					}else{
						UITexture uiTex = goIcon.GetComponent<UITexture>();
						if(uiTex != null){
							uiTex.mainTexture = tex;
							uiTex.MakePixelPerfect();
						}else{
			        		goIcon.renderer.material.mainTexture = tex;
						}
						m_sCodePrev = skillCode;
					}
				}
			}
		}
	}
}
