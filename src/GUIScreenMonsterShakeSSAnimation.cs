/*
 * Plays the monster-shake reveal animation and then hands over to the monster-information screen.
 * Update runs a one-way state machine: it starts three asynchronous prefab loads, waits for all of
 * them and for the screen's fade-in, reskins their materials through setAnimation, then plays them
 * together. While the monster sprite plays, effects are spawned at fixed frames. Once it finishes,
 * the background switches to a second animation and the screen waits for a touch before tearing
 * down the effects and changing screens. The static monster IDs are read during loading and
 * reskinning, so they must be set before this screen's first Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIScreenMonsterShakeSSAnimation : GUIScreen {
	
	/// <summary>
	/// Sequence states in the order Update walks them; each state only ever moves to the next one,
	/// and ANIME_END is terminal.
	/// </summary>
	public enum _SEQ_SSANIME_MONSTER_SHAKE {
		_SEQ_SSANIME_MONSTER_SHAKE_ANIME_LOAD_INIT = 0,
		_SEQ_SSANIME_MONSTER_SHAKE_ANIME_LOAD,
		_SEQ_SSANIME_MONSTER_SHAKE_FADE_IN,
		_SEQ_SSANIME_MONSTER_SHAKE_START,
		_SEQ_SSANIME_MONSTER_SHAKE_ANIME,
		_SEQ_SSANIME_MONSTER_SHAKE_ANIME_LOOP,
		_SEQ_SSANIME_MONSTER_SHAKE_ANIME_END,
	};
	
	private _SEQ_SSANIME_MONSTER_SHAKE mSeq = _SEQ_SSANIME_MONSTER_SHAKE._SEQ_SSANIME_MONSTER_SHAKE_ANIME_LOAD_INIT;

	/// <summary>
	/// Holds every effect instantiated during the ANIME state so that EndMonsterShake can destroy
	/// them all at once.
	/// </summary>
	private List<GameObject> effectObject = new List<GameObject>();
	
	private GameObject animationMonsterObject;
	private GameObject animationRearObject;
	private GameObject animationFrontObject;

	[SerializeField]
	GameObject particleObject;

	[SerializeField]
	Material particleMaterial;

	//アニメーションモンスターのID
	static public int shakenMonster1ID = 0;
	static public int shakenMonster2ID = 0;

	//ゲットモンスターのID
	static public int changeMonsterID = 0;

	[SerializeField]
	private SsAssetDatabase _ssDatabase;

	[SerializeField]
	private SsSprite animationBgObject;

	[SerializeField]
	private Material baseBg1;

	[SerializeField]
	private Material baseBg2;
	
	[SerializeField]
	private GameObject fxPrefab_start;
	[SerializeField]
	private GameObject fxPrefab_update;
	[SerializeField]
	private GameObject fxPrefab_end;

	/// <summary>
	/// Set to true by touchButton, but only while in ANIME_LOOP; it is cleared again on entering
	/// that state, so a touch made earlier does not carry over.
	/// </summary>
	private exSprite touchCursor;
	private bool touchFlg;
		
	/// <summary>
	/// Latches for the frame windows in the ANIME state; once set, that window never spawns again
	/// even if AnimFrame stays inside it for several updates.
	/// </summary>
	private bool fxEffectHit1;
	private bool fxEffectHit2;
	private bool fxEffectHit3;
	private bool fxEffectHit4;
	
	private bool seEffectHit1;
	private bool seEffectHit2;
	private bool seEffectHit3;
	private bool seEffectHit4;

	/// <summary>
	/// Each flag is set by its own load callback; the LOAD state polls all three and advances only
	/// when every one is true.
	/// </summary>
	private bool animeRearLoad;
	private bool animeFrontLoad;
	private bool animeMonsterLoad;

	[SerializeField]
	private GameObject monsterAnimeBaseObject;

	/// <summary>
	/// Resets the effect latches and the sequence so that a fresh instance always starts from
	/// LOAD_INIT.
	/// </summary>
	protected override void Awake ()
	{
		base.Awake ();

		fxEffectHit1 = false;
		fxEffectHit2 = false;
		fxEffectHit3 = false;
		fxEffectHit4 = false;

		seEffectHit1 = false;
		seEffectHit2 = false;
		seEffectHit3 = false;
		seEffectHit4 = false;

		mSeq = _SEQ_SSANIME_MONSTER_SHAKE._SEQ_SSANIME_MONSTER_SHAKE_ANIME_LOAD_INIT;
	}
	
	public override void ShowGUI()
	{
		base.ShowGUI();
	}
	
	public override void HideGUI()
	{
		base.HideGUI();
	}
	
	protected override void Update ()
	{
		base.Update ();
		switch( mSeq ) {
		// All three loads start in the same frame and may finish in any order, which is why
		// completion is tracked with separate flags rather than by the order of the calls.
		case _SEQ_SSANIME_MONSTER_SHAKE._SEQ_SSANIME_MONSTER_SHAKE_ANIME_LOAD_INIT:
			animeRearLoad = false;
			animeFrontLoad = false;
			animeMonsterLoad = false;
			StartCoroutine(AssetManager.St_LoadGameObjectAsync("MonsterAnimeNew/animationMonsterShake", "animationMonsterShake", (obj) =>
			{
			    float monsterX, monsterY, monsterScale;
			    // Position and scale come from master data for changeMonsterID with the SHAKE_ANIM
			    // type, so each monster can be framed differently inside monsterAnimeBaseObject.
			    masterDataManager.Instance.GetMonsterScaleForScreen(changeMonsterID, monsterScaleMasterData.TYPE.SHAKE_ANIM, out monsterX, out monsterY, out monsterScale);

			    animationMonsterObject = (GameObject)Instantiate(obj);
				// Instantiated inactive so nothing shows before START; START is also the point
				// where the materials are reskinned.
				animationMonsterObject.SetActive(false);
				animationMonsterObject.transform.parent = monsterAnimeBaseObject.transform;
				animationMonsterObject.transform.localPosition = new Vector3(monsterX, monsterY, -1);
				animationMonsterObject.transform.localScale = new Vector3(monsterScale, monsterScale, 1);
				animeMonsterLoad = true;
			}, true));

			StartCoroutine(AssetManager.St_LoadGameObjectAsync("MonsterAnimeNew/animationShakeRear", "animationShakeRear", (obj) =>
			{
				animationRearObject = (GameObject)Instantiate(obj);
				animationRearObject.SetActive(false);
				animationRearObject.transform.parent = this.transform;
				animationRearObject.transform.localPosition = new Vector3(-320, 568, 0);
				animationRearObject.transform.localScale = new Vector3(1, 1, 1);
				animeRearLoad = true;
			}, true));
			StartCoroutine(AssetManager.St_LoadGameObjectAsync("MonsterAnimeNew/animationShakeFront", "animationShakeFront", (obj) =>
			{
				animationFrontObject = (GameObject)Instantiate(obj);
				animationFrontObject.SetActive(false);
				animationFrontObject.transform.parent = this.transform;
				// The three layers use different z values (rear 0, monster -1, front -2), which
				// separates them in depth.
				animationFrontObject.transform.localPosition = new Vector3(-320, 568, -2);
				animationFrontObject.transform.localScale = new Vector3(1, 1, 1);
				animeFrontLoad = true;
			}, true));

			// The state advances at once, so the loads are requested exactly once; LOAD only waits
			// for their callbacks.
			mSeq = _SEQ_SSANIME_MONSTER_SHAKE._SEQ_SSANIME_MONSTER_SHAKE_ANIME_LOAD;
			break;
		case _SEQ_SSANIME_MONSTER_SHAKE._SEQ_SSANIME_MONSTER_SHAKE_ANIME_LOAD:
			if (animeRearLoad && animeFrontLoad && animeMonsterLoad)
			{
				mSeq = _SEQ_SSANIME_MONSTER_SHAKE._SEQ_SSANIME_MONSTER_SHAKE_FADE_IN;
			}
			break;
		case _SEQ_SSANIME_MONSTER_SHAKE._SEQ_SSANIME_MONSTER_SHAKE_FADE_IN:
			// Waits for the screen transition effect to end, so the animation does not begin while
			// the screen is still fading in.
			if( GUIMain.runingInEffect == false ) {
				mSeq = _SEQ_SSANIME_MONSTER_SHAKE._SEQ_SSANIME_MONSTER_SHAKE_START;
			}
			break;
			
		case _SEQ_SSANIME_MONSTER_SHAKE._SEQ_SSANIME_MONSTER_SHAKE_START:
			// setAnimation has to run before the sprites are activated, because it swaps the
			// textures they render with.
			setAnimation();
			animationMonsterObject.GetComponent<SsSprite>().AnimFrame = 0;
			animationMonsterObject.GetComponent<SsSprite>().Play();
			animationMonsterObject.GetComponent<SsSprite>().PlayCount = 1;
			animationMonsterObject.SetActive(true);
			
			animationRearObject.GetComponent<SsSprite>().AnimFrame = 0;
			animationRearObject.GetComponent<SsSprite>().Play();
			animationRearObject.GetComponent<SsSprite>().PlayCount = 1;
			animationRearObject.SetActive(true);
			
			animationFrontObject.GetComponent<SsSprite>().AnimFrame = 0;
			animationFrontObject.GetComponent<SsSprite>().Play();
			animationFrontObject.GetComponent<SsSprite>().PlayCount = 1;
			animationFrontObject.SetActive(true);

			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_MONSTER_SHAKE );
			
			mSeq = _SEQ_SSANIME_MONSTER_SHAKE._SEQ_SSANIME_MONSTER_SHAKE_ANIME;
			break;

		case _SEQ_SSANIME_MONSTER_SHAKE._SEQ_SSANIME_MONSTER_SHAKE_ANIME:
			
			// Effects fire on a one-frame window, [40,41) and so on. If AnimFrame ever advances by
			// a fractional step, the window is still used only once, as its hit flag blocks a repeat. If
			// it steps past the window, the effect is never spawned.
			if( animationMonsterObject.GetComponent<SsSprite>().AnimFrame >= 40 && animationMonsterObject.GetComponent<SsSprite>().AnimFrame < 41 && fxEffectHit1 == false)
			{
				fxEffectHit1 = true;
				GameObject temp = (GameObject)Instantiate(fxPrefab_update);
				temp.transform.parent = this.gameObject.transform;
				effectObject.Add(temp);
			}
			if( animationMonsterObject.GetComponent<SsSprite>().AnimFrame >= 70 && animationMonsterObject.GetComponent<SsSprite>().AnimFrame < 71 && fxEffectHit2 == false)
			{
				fxEffectHit2 = true;
				GameObject temp = (GameObject)Instantiate(fxPrefab_end);
				temp.transform.parent = this.gameObject.transform;
				effectObject.Add(temp);
			}
			if( animationMonsterObject.GetComponent<SsSprite>().AnimFrame >= 129 && animationMonsterObject.GetComponent<SsSprite>().AnimFrame < 130 && fxEffectHit3 == false)
			{
				fxEffectHit3 = true;
				GameObject temp = (GameObject)Instantiate(particleObject);
				temp.transform.parent = this.gameObject.transform;
				effectObject.Add(temp);
			}
			
			if(animationMonsterObject.GetComponent<SsSprite>().IsAnimationFinished() == true)
			{
				// touchFlg is cleared here, so only a touch that arrives after the monster
				// animation has finished can end the screen.
				touchFlg = false;
				animationBgObject.Animation = _ssDatabase.GetAnime("MonsterShake_bgLP_ssa");
				// The background switches from the single-play intro animation set in setAnimation
				// (PlayCount 1) to the LP animation with PlayCount 0.
				animationBgObject.PlayCount = 0;
				
				mSeq = _SEQ_SSANIME_MONSTER_SHAKE._SEQ_SSANIME_MONSTER_SHAKE_ANIME_LOOP;
			}
			break;
			
		case _SEQ_SSANIME_MONSTER_SHAKE._SEQ_SSANIME_MONSTER_SHAKE_ANIME_LOOP:
			// EndMonsterShake runs once, since the state moves to ANIME_END straight away and that
			// state does nothing.
			if(touchFlg == true)
			{
				EndMonsterShake();
				
				mSeq = _SEQ_SSANIME_MONSTER_SHAKE._SEQ_SSANIME_MONSTER_SHAKE_ANIME_END;
			}
			break;
			
		case _SEQ_SSANIME_MONSTER_SHAKE._SEQ_SSANIME_MONSTER_SHAKE_ANIME_END:
			break;
		}
	}

	/// <summary>
	/// A touch is ignored in every state except ANIME_LOOP.
	/// </summary>
	private void touchButton()
	{
		if(mSeq == _SEQ_SSANIME_MONSTER_SHAKE._SEQ_SSANIME_MONSTER_SHAKE_ANIME_LOOP)
		{
			touchFlg = true;
		}   
	}

	/// <summary>
	/// Effects are destroyed in reverse index order; after that the check screen is disposed and
	/// the information screen is requested.
	/// </summary>
	private void EndMonsterShake()
	{
		for (int i = effectObject.Count-1; i >= 0; i--)
		{
			Destroy(effectObject[i]);
		}

		GUIMain.DisposeScreen ("UIMShakeCheck");
		GUIMain.GoScreen ("UIShakeMonsterInformation");
	}

	/// <summary>
	/// Swaps the textures on the loaded prefabs' shared materials, choosing each material by a
	/// substring of its name. A material whose name matches no pattern keeps its texture. The front
	/// layer takes the atlas for both its AddAlpha and MixAlpha materials, while the rear layer
	/// takes it only for MixAlpha.
	/// </summary>
	private void setAnimation()
	{
		Material[] rearObjMaterial = animationRearObject.renderer.sharedMaterials;
		Material[] frontObjMaterial = animationFrontObject.renderer.sharedMaterials;
		Material[] monsterObjMaterial = animationMonsterObject.renderer.sharedMaterials;

		Texture animeColloseum = AssetManager.LoadTexture("Images/SpriteStudioImage/MonsterAnime/atlasMain", 1, 1, TextureFormat.ARGB4444);
		for (int i = 0; i < frontObjMaterial.Length; i++)
		{
			if(frontObjMaterial[i] != null)
			{
				if(frontObjMaterial[i].name.Contains("atlasMain_Mat_NonColorAddAlpha") || frontObjMaterial[i].name.Contains("atlasMain_Mat_NonColorMixAlpha"))
				{
					frontObjMaterial[i].mainTexture = animeColloseum;
				}
			}
		}
		for (int i = 0; i < rearObjMaterial.Length; i++)
		{
			if(rearObjMaterial[i] != null)
			{
				if(rearObjMaterial[i].name.Contains("atlasMain_Mat_NonColorMixAlpha"))
				{
					rearObjMaterial[i].mainTexture = animeColloseum;
				}
			}
		}
		
		// モンスターのデータを取得
		monsterMasterData targetMonster = masterDataManager.Instance.getMonsterMasterData(changeMonsterID);

		// 動いてるモンスター設定
		string monsterIconPath1 = string.Format("Images/MonsterIcons/MonsterIcon_{0:0000}", shakenMonster1ID);
		Texture monsterIcon1 = AssetManager.LoadTexture(monsterIconPath1, 1, 1, TextureFormat.RGBA4444);
		for (int i = 0; i < frontObjMaterial.Length; i++)
		{
			if(frontObjMaterial[i] != null)
			{
				if(frontObjMaterial[i].name.Contains("tmpMonsterIcon_01_Mat_NonColorMixAlpha"))
				{
					frontObjMaterial[i].mainTexture = monsterIcon1;
				}
			}
		}

		string monsterIconPath2 = string.Format("Images/MonsterIcons/MonsterIcon_{0:0000}", shakenMonster2ID);
		Texture monsterIcon2 = AssetManager.LoadTexture(monsterIconPath2, 1, 1, TextureFormat.RGBA4444);
		for (int i = 0; i < frontObjMaterial.Length; i++)
		{
			if(frontObjMaterial[i] != null)
			{
				if(frontObjMaterial[i].name.Contains("tmpMonsterIcon_02_Mat_NonColorMixAlpha"))
				{
					frontObjMaterial[i].mainTexture = monsterIcon2;
				}
			}
		}

		for (int i = 0; i < monsterObjMaterial.Length; i++)
		{
			if(monsterObjMaterial[i] != null)
			{
				if(monsterObjMaterial[i].name.Contains("tmpMonsterDetail_01_Mat_NonColorMixAlpha"))
				{
					// The monster body texture is applied through MonsterManager using
					// changeMonsterID, the monster being received, not the two shaken icons.
					MonsterManager.SetMonsterTexture(monsterObjMaterial[i], changeMonsterID);
				}
			}
		}

		//属性
		Texture attributetex = null;

		if(targetMonster.Attribute == (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED)
		{
			attributetex =  Resources.Load("Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_hi") as Texture;
		}
		else if(targetMonster.Attribute == (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE)
		{
			attributetex =  Resources.Load("Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_mizu") as Texture;
		}
		else if(targetMonster.Attribute == (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN)
		{
			attributetex =  Resources.Load("Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_kaze") as Texture;
		}
		else if(targetMonster.Attribute == (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW)
		{
			attributetex =  Resources.Load("Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_hikari") as Texture;
		}
		else if(targetMonster.Attribute == (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE)
		{
			attributetex =  Resources.Load("Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_yami") as Texture;
		}

		for (int i = 0; i < rearObjMaterial.Length; i++)
		{
			if(rearObjMaterial[i] != null)
			{
				if(rearObjMaterial[i].name.Contains("tmpAttribute_Mat_NonColorMulAlpha"))
				{
					if(attributetex != null)
					{
						rearObjMaterial[i].mainTexture = attributetex;
					}
				}
			}
		}

		// タマゴの模様変更
		if (targetMonster != null)
		{
			// The god tribe always uses the fixed tmpEgg_07 pattern; every other tribe picks its
			// pattern from rarity, padded to two digits, so Rare 3 loads tmpEgg_03.
			if (targetMonster.Tribe == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_GOD)
			{
				string eggTexturePath = "Images/EggPattern/tmpEgg_07";
				Texture eggTex = AssetManager.LoadTexture(eggTexturePath, 1, 1, TextureFormat.RGBA4444);

				for (int i = 0; i < frontObjMaterial.Length; i++)
				{
					if(frontObjMaterial[i] != null)
					{
						if(frontObjMaterial[i].name.Contains("tmpEgg_Mat_NonColorMixAlpha"))
						{
							frontObjMaterial[i].mainTexture = eggTex;
						}
					}
				}

				// The serialized particle material gets the same egg texture as the front egg
				// material.
				particleMaterial.mainTexture = eggTex;
			}
			else
			{
				string eggTexturePath = string.Format("Images/EggPattern/tmpEgg_{0:00}", targetMonster.Rare);
				Texture eggTex = AssetManager.LoadTexture(eggTexturePath, 1, 1, TextureFormat.RGBA4444);

				for (int i = 0; i < frontObjMaterial.Length; i++)
				{
					if(frontObjMaterial[i] != null)
					{
						if(frontObjMaterial[i].name.Contains("tmpEgg_Mat_NonColorMixAlpha"))
						{
							frontObjMaterial[i].mainTexture = eggTex;
						}
					}
				}
				
				particleMaterial.mainTexture = eggTex;
			}
		}
		
		//背景スプライト
		Texture bgBase1 = AssetManager.LoadTexture("Images/SpriteStudioImage/MonsterAnime/MonsterAnimebackground/MonsterAnime_background_03", 1, 1, TextureFormat.ARGB4444);
		baseBg1.mainTexture = bgBase1;

		Texture bgBase2 = AssetManager.LoadTexture("Images/SpriteStudioImage/MonsterAnime/MonsterAnimebackground/MonsterAnime_background_AddClor", 1, 1, TextureFormat.ARGB4444);
		baseBg2.mainTexture = bgBase2;

		// The intro background plays once here; the ANIME state swaps it for the LP animation
		// after the monster animation ends.
		animationBgObject.Animation = _ssDatabase.GetAnime("MonsterShake_bg_ssa");
		animationBgObject.PlayCount = 1;

	}

}
