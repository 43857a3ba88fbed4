/*
 * Plays the ultimate-evolve effect as a state machine that advances one step per Update through
 * mSeq and never goes back. It starts three asynchronous loads: the monster, rear and front
 * animations. It waits until all three callbacks have set their flags and until
 * GUIMain.runingInEffect clears. It then swaps textures into their materials with setAnimation and
 * plays all three sprites once. While the monster sprite plays, particle effects are spawned at
 * set frames. After the monster finishes, the background switches to its loop animation and the
 * screen waits until touchButton sets touchFlg. EndChoShinka then destroys the effects and opens
 * the monster information dialog, whose callback requests UIMonsterTop. The three static monster
 * IDs must be set before the first Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIScreenUltimateEvolveSSAnimation : GUIScreen
{
	/// <summary>
	/// The states are listed in the order Update walks through them.
	/// </summary>
	public enum _SEQ_SSANIME_ULTIMATE_EVOLVE
	{
		_SEQ_SSANIME_ULTIMATE_ANIME_LOAD_INIT = 0,
		_SEQ_SSANIME_ULTIMATE_ANIME_LOAD,

		_SEQ_SSANIME_ULTIMATE_EVOLVE_FADE_IN,
		_SEQ_SSANIME_ULTIMATE_EVOLVE_ANIME_START,
		_SEQ_SSANIME_ULTIMATE_EVOLVE_ANIME,
		_SEQ_SSANIME_ULTIMATE_EVOLVE_ANIME_LOOP,
		_SEQ_SSANIME_ULTIMATE_EVOLVE_ANIME_END,
	}
	
	private _SEQ_SSANIME_ULTIMATE_EVOLVE mSeq;

	private GameObject animationMonsterObject;
	private GameObject animationRearObject;
	private GameObject animationFrontObject;
	
	/// <summary>
	/// Selects the front icon texture filled into tmpMonsterIcon_01.
	/// </summary>
	public static int mainMonsterID;
	/// <summary>
	/// Selects the front icon texture filled into tmpMonsterIcon_02.
	/// </summary>
	public static int haigouMonsterID;
	/// <summary>
	/// Selects the monster's scale and position, its face texture and its attribute image.
	/// </summary>
	public static int changeMonsterID;
	
	[SerializeField]
	private SsAssetDatabase _ssDatabase;
	
	[SerializeField]
	private SsSprite animationBgObject;
	
	[SerializeField]
	private Material baseBg1;
	
	[SerializeField]
	private Material baseBg2;
	
	[SerializeField]
	private GameObject fxPrefab_start = null;

	[SerializeField]
	private GameObject fxPrefab_update = null;

	[SerializeField]
	private GameObject fxPrefab_end = null;
	
	/// <summary>
	/// Holds every spawned effect so EndChoShinka can destroy them.
	/// </summary>
	private List<GameObject> effectObject = new List<GameObject>();
	
	private exSprite touchCursor;
	
	/// <summary>
	/// Cleared when the loop state is entered; only touchButton sets it, and only during that
	/// state.
	/// </summary>
	private bool touchFlg;
	private bool setParticle;
	
	/// <summary>
	/// Each flag is set by its own load callback; the LOAD state waits for all three.
	/// </summary>
	private bool animeRearLoad;
	private bool animeFrontLoad;
	private bool animeMonsterLoad;
	
	/// <summary>
	/// Makes sure the end effect is spawned only once per play.
	/// </summary>
	private bool animeParticleFlg;
	
	[SerializeField]
	private GameObject monsterAnimeBaseObject;
	
	protected override void Awake()
	{
		base.Awake ();
		
		mSeq = _SEQ_SSANIME_ULTIMATE_EVOLVE._SEQ_SSANIME_ULTIMATE_ANIME_LOAD_INIT;
	}
	
	public override void ShowGUI()
	{
		// Hides the common dialog barrier, if one exists, before the screen is shown.
		GUIBase barrier = GUIManager.GetGUI("CommonDialogBarrier");
		if (barrier != null)
		{
			barrier.gameObject.SetActive(false);
		}
		base.ShowGUI();
	}
	
	public override void HideGUI()
	{
		base.HideGUI();
	}
	
	
	protected override void Update()
	{
		base.Update ();
		
		switch (mSeq)
		{
		case _SEQ_SSANIME_ULTIMATE_EVOLVE._SEQ_SSANIME_ULTIMATE_ANIME_LOAD_INIT:
			
			// The flags are reset first, and the state moves to LOAD in the same frame, so the
			// loads start only once.
			animeRearLoad = false;
			animeFrontLoad = false;
			animeMonsterLoad = false;

			StartCoroutine(AssetManager.St_LoadGameObjectAsync("MonsterAnimeNew/animationMonsterUltimateEvolve","animationMonsterUltimateEvolve",
			                                                   (System.Action<Object>)((obj)=>
			{
				// Defaults of 0, 0 and 1, filled in from master data for changeMonsterID with the
				// EVOLUTION_ANIM type.
				float X = 0;
				float Y = 0;
				float monsterScale = 1;
				
				masterDataManager.Instance.GetMonsterScaleForScreen(changeMonsterID, monsterScaleMasterData.TYPE.EVOLUTION_ANIM, out X, out Y, out monsterScale );
				animationMonsterObject = (GameObject)Instantiate(obj);
				// Each instance stays inactive until ANIME_START activates it.
				animationMonsterObject.SetActive(false);
				animationMonsterObject.transform.parent = monsterAnimeBaseObject.transform;
				animationMonsterObject.transform.localPosition = new Vector3(X, Y,-1);
				animationMonsterObject.transform.localScale = new Vector3(monsterScale, monsterScale, 1);
				
				animeMonsterLoad = true;
			}), true));
			
			StartCoroutine(AssetManager.St_LoadGameObjectAsync("MonsterAnimeNew/animationUltimateEvolveRear","animationUltimateEvolveRear",
			                                                   (System.Action<Object>)((obj)=>
			{
				animationRearObject = (GameObject)Instantiate(obj);
				animationRearObject.SetActive(false);
				animationRearObject.transform.parent = this.transform;
				// Rear and front share the position (-320, 568) under this transform; the front is
				// placed at z -2 and the rear at z 0.
				animationRearObject.transform.localPosition = new Vector3(-320.0f, 568.0f, 0.0f);
				animationRearObject.transform.localScale = new Vector3(1, 1, 1);
				
				animeRearLoad = true;
			}), true));
			
			StartCoroutine(AssetManager.St_LoadGameObjectAsync("MonsterAnimeNew/animationUltimateEvolveFront","animationUltimateEvolveFront",
			                                                   (System.Action<Object>)((obj)=>
			{
				animationFrontObject = (GameObject)Instantiate(obj);
				animationFrontObject.SetActive(false);
				animationFrontObject.transform.parent = this.transform;
				animationFrontObject.transform.localPosition = new Vector3(-320.0f, 568.0f, -2.0f);
				animationFrontObject.transform.localScale = new Vector3(1, 1, 1);
				
				animeFrontLoad = true;
			}), true));
			mSeq = _SEQ_SSANIME_ULTIMATE_EVOLVE._SEQ_SSANIME_ULTIMATE_ANIME_LOAD;
			break;
		case _SEQ_SSANIME_ULTIMATE_EVOLVE._SEQ_SSANIME_ULTIMATE_ANIME_LOAD:
			
			if (animeRearLoad && animeFrontLoad && animeMonsterLoad)
			{
				mSeq = _SEQ_SSANIME_ULTIMATE_EVOLVE._SEQ_SSANIME_ULTIMATE_EVOLVE_FADE_IN;
			}
			break;
		case _SEQ_SSANIME_ULTIMATE_EVOLVE._SEQ_SSANIME_ULTIMATE_EVOLVE_FADE_IN:
			
			// Waits for the screen-in effect to finish before anything plays.
			if (!GUIMain.runingInEffect)
			{
				mSeq = _SEQ_SSANIME_ULTIMATE_EVOLVE._SEQ_SSANIME_ULTIMATE_EVOLVE_ANIME_START;
			}
			break;
			
		case _SEQ_SSANIME_ULTIMATE_EVOLVE._SEQ_SSANIME_ULTIMATE_EVOLVE_ANIME_START:
			
			animeParticleFlg = false;
			// Textures are swapped in before the sprites are activated, so the first visible frame
			// already uses them.
			setAnimation();
			
			// Each sprite is reset to frame 0, set to play once and activated.
			animationMonsterObject.GetComponent<SsSprite>().AnimFrame = 0f;
			animationMonsterObject.GetComponent<SsSprite>().Play();
			animationMonsterObject.GetComponent<SsSprite>().PlayCount = 1;
			animationMonsterObject.SetActive(true);

			animationRearObject.GetComponent<SsSprite>().AnimFrame = 0f;
			animationRearObject.GetComponent<SsSprite>().Play();
			animationRearObject.GetComponent<SsSprite>().PlayCount = 1;
			animationRearObject.SetActive(true);

			animationFrontObject.GetComponent<SsSprite>().AnimFrame = 0f;
			animationFrontObject.GetComponent<SsSprite>().Play();
			animationFrontObject.GetComponent<SsSprite>().PlayCount = 1;
			animationFrontObject.SetActive(true);

			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_MONSTER_UEVOLVE, false, false, 3);
			mSeq = _SEQ_SSANIME_ULTIMATE_EVOLVE._SEQ_SSANIME_ULTIMATE_EVOLVE_ANIME;
			break;
		case _SEQ_SSANIME_ULTIMATE_EVOLVE._SEQ_SSANIME_ULTIMATE_EVOLVE_ANIME:
			// Spawns one effect for each Update whose frame falls in [0, 1) or [40, 41). If the
			// frame moves 0.5 per update, the window is hit twice and two instances are spawned.
			if (animationMonsterObject.GetComponent<SsSprite>().AnimFrame >= 0f && animationMonsterObject.GetComponent<SsSprite>().AnimFrame < 1f)
			{
				effectObject.Add((GameObject)Instantiate(fxPrefab_start));
				effectObject[effectObject.Count-1].transform.parent = gameObject.transform;
			}
			if (animationMonsterObject.GetComponent<SsSprite>().AnimFrame >= 40f && animationMonsterObject.GetComponent<SsSprite>().AnimFrame < 41f)
			{
				effectObject.Add((GameObject)Instantiate(fxPrefab_update));
				effectObject[effectObject.Count-1].transform.parent = gameObject.transform;
			}
			// Frame 70 or later spawns the end effect once, guarded by animeParticleFlg.
			if (animationMonsterObject.GetComponent<SsSprite>().AnimFrame >= 70f && animeParticleFlg == false)
			{
				effectObject.Add((GameObject)Instantiate(fxPrefab_end));
				effectObject[effectObject.Count-1].transform.parent = gameObject.transform;
				
				animeParticleFlg = true;
			}
			
			// The background changes from the intro animation to the loop animation and is given a
			// PlayCount of 0 instead of 1.
			if (animationMonsterObject.GetComponent<SsSprite>().IsAnimationFinished())
			{
				animationBgObject.Animation = _ssDatabase.GetAnime("MonsterUltimateEvolve_bgLP_ssa");
				animationBgObject.PlayCount = 0;
				
				touchFlg = false;
				mSeq = _SEQ_SSANIME_ULTIMATE_EVOLVE._SEQ_SSANIME_ULTIMATE_EVOLVE_ANIME_LOOP;
			}
			break;
		case _SEQ_SSANIME_ULTIMATE_EVOLVE._SEQ_SSANIME_ULTIMATE_EVOLVE_ANIME_LOOP:
			
			if (touchFlg == true)
			{
				EndChoShinka();
				mSeq = _SEQ_SSANIME_ULTIMATE_EVOLVE._SEQ_SSANIME_ULTIMATE_EVOLVE_ANIME_END;
			}
			break;
		// This state does nothing; the screen changes through the dialog callback.
		case _SEQ_SSANIME_ULTIMATE_EVOLVE._SEQ_SSANIME_ULTIMATE_EVOLVE_ANIME_END:
			break;
		}
	}
	
	private void touchButton()
	{
		// Touches outside the loop state are ignored, not queued.
		if (mSeq == _SEQ_SSANIME_ULTIMATE_EVOLVE._SEQ_SSANIME_ULTIMATE_EVOLVE_ANIME_LOOP)
		{
			touchFlg = true;
		}
	}
	
	/// <summary>
	///Destroys the screen end.
	/// </summary>
	private void EndChoShinka()
	{
		for (int i = effectObject.Count-1; i >=0 ; i--)
		{
			Destroy(effectObject[i]);
		}
		
		// The dialog shows MonsterManager.monsterDataSelectionAfter; closing it calls
		// ReturnToMonsterTop.
		GUIScreenMonsterInfoDLG.monsterView = MonsterManager.monsterDataSelectionAfter;
		GUIMain.ShowCommonDialog(ReturnToMonsterTop,"UIMonsterInformationDLG", true);
	}
	
	/// <summary>
	///Returns to monster top.
	/// </summary>
	/// <param name="i">errNo</param>
	private void ReturnToMonsterTop(int i)
	{
		// Ignores the error number and always requests UIMonsterTop.
		GUIMain.ReqScreen("UIMonsterTop", true);
	}
	
	/// <summary>
	/// Loads textures and assigns them to the sharedMaterials whose names contain given substrings.
	/// Shared materials are changed for every renderer that uses them. It also sets both background
	/// materials and starts the intro background animation once.
	/// </summary>
	private void setAnimation()
	{
		//Animation for rear
		Material[] rearFaceMaterials;
		
		rearFaceMaterials = animationRearObject.renderer.sharedMaterials;
		Texture atlasTexture;
		
		atlasTexture = AssetManager.LoadTexture("Images/SpriteStudioImage/MonsterAnime/atlasMain" , 1, 1, TextureFormat.ARGB4444 , false, false);

		
		//Animation for front
		Material[] frontFaceMaterials;
		
		frontFaceMaterials = animationFrontObject.renderer.sharedMaterials;
		
		for (int i=0; frontFaceMaterials.Length > i; i++)
		{
			if (frontFaceMaterials[i] != null)
			{
				// Both atlas material kinds get the atlas on the front; only the MixAlpha kind
				// gets it on the rear.
				if (frontFaceMaterials[i].name.Contains("atlasMain_Mat_NonColorAddAlpha"))
				{
					frontFaceMaterials[i].mainTexture = atlasTexture;
				}
				if (frontFaceMaterials[i].name.Contains("atlasMain_Mat_NonColorMixAlpha"))
				{
					frontFaceMaterials[i].mainTexture = atlasTexture;
				}
			}
		}
		
		for (int i=0; rearFaceMaterials.Length > i; i++)
		{
			if (rearFaceMaterials[i] != null)
			{
				if (rearFaceMaterials[i].name.Contains("atlasMain_Mat_NonColorMixAlpha"))
				{
					rearFaceMaterials[i].mainTexture = atlasTexture;
				}
			}
		}
		
		Material[] faceMaterials;
		
		faceMaterials = animationMonsterObject.renderer.sharedMaterials;
		
		for (int i=0; faceMaterials.Length > i; i++)
		{
			if (faceMaterials[i] != null)
			{
				if (faceMaterials[i].name.Contains("tmpMonsterDetail_01_Mat_NonColorMixAlpha"))
				{
					// Only the face material gets the texture for changeMonsterID.
					MonsterManager.SetMonsterTexture(faceMaterials[i],changeMonsterID);
				}
			}
		}
		
		Texture atributeImage = null;
		
		monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(changeMonsterID);
		
		// Attributes 1 to 5 each pick an image. Any other value leaves atributeImage null, and the
		// rear attribute material keeps its current texture.
		if (monsterData.Attribute == 1)
		{
			atributeImage = (Texture)Resources.Load("Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_hi");
		}
		else if (monsterData.Attribute == 2)
		{
			atributeImage = (Texture)Resources.Load("Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_mizu");
		}
		else if (monsterData.Attribute == 3)
		{
			atributeImage = (Texture)Resources.Load("Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_kaze");
		}
		else if (monsterData.Attribute == 4)
		{
			atributeImage = (Texture)Resources.Load("Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_hikari");
		}
		else if (monsterData.Attribute == 5)
		{
			atributeImage = (Texture)Resources.Load("Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_yami");
		}
		
		
		for (int i=0; rearFaceMaterials.Length > i; i++)
		{
			if (rearFaceMaterials[i] != null)
			{
				
				if (rearFaceMaterials[i].name.Contains("tmpAttribute_Mat_NonColorMulAlpha")
				    && atributeImage != null)
				{
					rearFaceMaterials[i].mainTexture = atributeImage;
				}
			}
		}
		
		// The ID is padded to four digits: 12 gives MonsterIcon_0012, while 12345 is printed in
		// full.
		string monImageName = string.Format("Images/MonsterIcons/MonsterIcon_{0:0000}" , mainMonsterID);
		Texture monImage = AssetManager.LoadTexture(monImageName,1,1, TextureFormat.RGBA4444,false,false );
		
		for (int i=0; frontFaceMaterials.Length > i; i++)
		{
			if (frontFaceMaterials[i] != null)
			{
				if (frontFaceMaterials[i].name.Contains("tmpMonsterIcon_01_Mat_NonColorMixAlpha"))
				{
					frontFaceMaterials[i].mainTexture = monImage;
				}
			}
		}
		
		string haimonImageName = string.Format("Images/MonsterIcons/MonsterIcon_{0:0000}" , haigouMonsterID);
		Texture haimonImage = AssetManager.LoadTexture(haimonImageName,1,1, TextureFormat.RGBA4444,false,false );
		
		for (int i=0; frontFaceMaterials.Length > i; i++)
		{
			if (frontFaceMaterials[i] != null)
			{
				if (frontFaceMaterials[i].name.Contains("tmpMonsterIcon_02_Mat_NonColorMixAlpha"))
				{
					frontFaceMaterials[i].mainTexture = haimonImage;
				}
			}
		}
		
		//back ground1
		Texture bgImage1;
		bgImage1 = AssetManager.LoadTexture("Images/SpriteStudioImage/MonsterAnime/MonsterAnimebackground/MonsterAnime_background_03" , 1, 1, TextureFormat.ARGB4444 , false, false);
		// The background materials are serialized fields, so they are changed in place.
		baseBg1.mainTexture = bgImage1;
		
		//back ground2
		Texture bgImage2;
		bgImage2 = AssetManager.LoadTexture("Images/SpriteStudioImage/MonsterAnime/MonsterAnimebackground/MonsterAnime_background_AddClor" , 1, 1, TextureFormat.ARGB4444 , false, false);
		baseBg2.mainTexture = bgImage2;
		
		// The background plays once here; the ANIME state later replaces it with the loop
		// animation.
		animationBgObject.Animation = _ssDatabase.GetAnime("MonsterUltimateEvolve_bg_ssa");
		animationBgObject.PlayCount = 1;
	}
}
