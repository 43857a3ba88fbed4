/*
 * Plays a two-strike lightning effect once and then removes itself. Start instantiates a
 * full-screen flash prefab from Resources under the object named Panel2 and hides its
 * ThunderLightScreen child. Update waits about one second, then steps mapEffectStep through 0, 1
 * and 2. For each strike, iTween fades the white flash out while the matching thunder sprite fades
 * over roughly one second. Both fades share mapEffectAlpha, which is reset to 1 between them.
 */
using UnityEngine;

public class QuestThunderAnim : MonoBehaviour {

	#region Member
	/// <summary>
	/// 画面全体描画
	/// </summary>
	[SerializeField]
	private GameObject thunder_01;

	/// <summary>
	/// 画面全体描画
	/// </summary>
	[SerializeField]
	private GameObject thunder_02;

	/// <summary>
	/// 光描画
	/// </summary>
	private GameObject thunderLightScreenParent;

	/// <summary>
	/// 光描画
	/// </summary>
	private GameObject thunderLightScreen;
	
	/// <summary>
	/// 光演出StepNo
	/// </summary>
	private int mapEffectStep;
	
	/// <summary>
	/// マップ表示待機時間
	/// </summary>
	private float mapViewWaitTime;
	#endregion

	#region UnityMethod
	/// <summary>
	/// Alpha of whichever thunder sprite is fading. It drops by 1 per second, so at 60 fps one fade
	/// takes about 60 frames, and the last value applied to the sprite is slightly below zero.
	/// </summary>
	private float mapEffectAlpha = 1.0f;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		thunderLightScreenParent = (GameObject)Resources.Load ("BattleMapData/Flare/Thunder_01/ThunderLightScreenParent");
		thunderLightScreenParent = Object.Instantiate(thunderLightScreenParent) as GameObject;
		thunderLightScreenParent.transform.parent = GameObject.Find("Panel2").transform;
		thunderLightScreenParent.transform.localPosition = Vector3.zero;
		thunderLightScreenParent.transform.localScale = Vector3.one;
		thunderLightScreenParent.SetActive(true);
		
		thunderLightScreen = thunderLightScreenParent.transform.FindChild ("ThunderLightScreen").gameObject;
		thunderLightScreen.SetActive(false);

		// One-second delay before step 0. Update counts it down and starts the sequence once it
		// reaches zero or below.
		mapViewWaitTime = 1.0f;
		
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		if(mapViewWaitTime <= 0)
		{
			switch (mapEffectStep)
			{
			case 0:
				//SE再生
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_BATTLE_START_NATURE_2);
				
				thunderLightScreen.SetActive(true);
				thunderLightScreen.renderer.material.color = Util.convertColor (255, 255, 255, 255);
				thunderLightScreen.SetActive(true);
				iTween.FadeTo(thunderLightScreen,iTween.Hash("alpha",0,"time",0.3f,"easetype",iTween.EaseType.easeOutExpo));

				thunder_01.SetActive(true);
				mapEffectStep = 1;
				break;
			case 1:
				//稲妻徐々に消す
				if (mapEffectAlpha >= 0.0f)
				{
					mapEffectAlpha -= 1.0f * Time.deltaTime;
					thunder_01.GetComponent<exSprite>().color= new Vector4(1.0f, 1.0f, 1.0f, mapEffectAlpha);
				}
				else
				{
					thunder_01.SetActive(false);
					thunderLightScreen.renderer.material.color = Util.convertColor (255, 255, 255, 255);
					thunderLightScreen.SetActive(true);
					iTween.FadeTo(thunderLightScreen,iTween.Hash("alpha",0,"time",0.3f,"easetype",iTween.EaseType.easeOutExpo));

					thunder_02.gameObject.SetActive(true);
					mapEffectAlpha = 1.0f;
					mapEffectStep = 2;
				}
				break;
			case 2:
				//稲妻徐々に消す
				if (mapEffectAlpha >= 0.0f)
				{
					mapEffectAlpha -= 1.0f * Time.deltaTime;
					thunder_02.gameObject.GetComponent<exSprite>().color = new Vector4(1.0f, 1.0f ,1.0f, mapEffectAlpha);
				}
				else
				{
					thunder_02.gameObject.SetActive(false);
					// Ends the effect by destroying both this component's object and the
					// separately instantiated flash parent, since the flash lives under Panel2
					// rather than under this object.
					Destroy(this.gameObject);
					Destroy(thunderLightScreenParent);
				}
				break;
			}
		}
		
		if(mapViewWaitTime >= 0)
		{
			mapViewWaitTime -= Time.deltaTime;
		}
	}
	#endregion
}
