/*
 * Plays the monster evolution animation as a frame-by-frame state machine driven from Update. The
 * first state starts four asynchronous prefab loads: a thumbnail strip chosen by how many IDs are
 * in monsterIDs, the rear layer, the front layer and the evolving monster. Update then waits for
 * all four load flags and for the screen fade, swaps textures in through setAnimation, and starts
 * all four sprites together. While they play, effects are spawned at set thumbnail frames, and
 * from frame 71 the monster switches to the evolved monster's placement. A touch skips ahead or
 * closes the screen through EndShinka, which opens the info dialog whose callback returns to the
 * monster top screen.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// モンスター進化演出
/// </summary>
public class GUIScreenEvolveSSAnimation : GUIScreen
{
	//	const
	//=============================================
	/// <summary>
	/// SEQ
	/// </summary>
	/// <remarks>
	/// モンスター進化演出
	/// </remarks>
	public enum _SEQ_SSANIME_EVOLVE
	{
		/// <summary>
		/// Update advances through these states in the listed order. ANIME_LOOP waits for a touch,
		/// and ANIME_END does nothing, so the screen stays idle until the dialog closes.
		/// </summary>
		_SEQ_SSANIME_EVOLVE_ANIME_LOAD_INIT = 0,	//	ロード初期化		
		_SEQ_SSANIME_EVOLVE_ANIME_LOAD, 			//	アニメロード						
		_SEQ_SSANIME_EVOLVE_FADE_IN, 				//	フェードイン		
		_SEQ_SSANIME_EVOLVE_ANIME_START, 			//	スタート
		_SEQ_SSANIME_EVOLVE_ANIME, 					//	アニメ
		_SEQ_SSANIME_EVOLVE_ANIME_LOOP, 			//	アニメループ
		_SEQ_SSANIME_EVOLVE_ANIME_END, 				//	アニメエンド
	};

	//	vars
	//=============================================

	/// <summary>
	/// シーケンス
	/// </summary>
	private _SEQ_SSANIME_EVOLVE mSeq = _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_ANIME_LOAD_INIT;

	//	object
	//=============================================

	/// <summary>
	/// サムネ用オブジェクトグロープ
	/// </summary>
	private GameObject animationThumbObject;
	/// <summary>
	/// リア用オブジェクトグロープ
	/// </summary>
	private GameObject animationRearObject;
	/// <summary>
	/// フロント用オブジェクトグロープ
	/// </summary>
	private GameObject animationFrontObject;
	/// <summary>
	/// 進化用モンスター用オブジェクトグロープ
	/// </summary>
	private GameObject animationMonsterObject;

	/// <summary>
	/// These statics are read when loading starts and in setAnimation, so they must be filled in
	/// before this screen's first Update. mainMonsterID sets the starting placement and the texture
	/// of the first detail material. changeMonsterID sets the placement used from frame 71, the
	/// attribute texture and the texture of the second detail material.
	/// </summary>
	public static int mainMonsterID = 0;
	public static int changeMonsterID = 0;
	/// <summary>
	/// Picks the alternate sound effect and the alternate end-of-animation effect prefab.
	/// </summary>
	public static bool isKakusei = false;
	/// <summary>
	/// The count, capped at 5, selects the thumbnail prefab and how many icon slots get textures.
	/// Each ID is formatted into an icon texture path.
	/// </summary>
	public static List<int> monsterIDs = new List<int>() ;


	//	Prefab
	//=============================================
	/// <summary>
	/// アニメーションデータベースインスタンス
	/// </summary>
	[SerializeField]
	private SsAssetDatabase _ssDatabase; 
	/// <summary>
	/// [Prefab] 背景用アニメーションオブジェクト
	/// </summary>
	[SerializeField]
	private SsSprite animationBgObject;


	/// <summary>
	/// マテリアル
	/// </summary>
	[SerializeField]
	private Material baseBg1;
	/// <summary>
	/// Gets the AddClor background texture in setAnimation, while baseBg1 gets background_02. The
	/// texture is assigned to the material asset itself.
	/// </summary>
	[SerializeField]
	private Material baseBg2;

	/// <summary>
	/// [Prefab]エフェクト(開始時)
	/// </summary>
	[SerializeField]
	private GameObject fxPrefab_start;
	/// <summary>
	/// [Prefab]エフェクト(変化時)
	/// </summary>
	[SerializeField]
	private GameObject fxPrefab_update;
	/// <summary>
	/// [Prefab]エフェクト(終了時)
	/// </summary>
	[SerializeField]
	private GameObject fxPrefab_end;
	/// <summary>
	/// [Prefab]エフェクト(終了時 覚醒)
	/// </summary>
	[SerializeField]
	private GameObject fxPrefab_end_kakusei;
	/// <summary>
	/// Effects spawned during ANIME, all destroyed in EndShinka.
	/// </summary>
	private List<GameObject> effectObject = new List<GameObject>();//パーティクル
	private exSprite touchCursor;
	/// <summary>
	/// Set by touchButton only in ANIME_LOOP and read on the next Update, so the dialog opens from
	/// Update and not from the touch handler.
	/// </summary>
	private bool touchFlg = false;
	private bool setParticle = false;

	/// <summary>
	/// Each flag is set by its own load callback, and ANIME_LOAD waits until all four are true.
	/// </summary>
	private bool animeRearLoad = false;
	private bool animeFrontLoad = false;
	private bool animeThumbLoad = false;
	private bool animeMonsterLoad = false;
	/// <summary>
	/// Offset and scale for changeMonsterID, looked up once when loading starts and applied to the
	/// monster object from frame 71 onward.
	/// </summary>
	private float evolveOffX = 0.0f;
	private float evolveOffY = 0.0f;
	private float evolveScale = 1.0f;

	/// <summary>
	/// モンスターアニメーションベース
	/// </summary>
	[SerializeField]
	private GameObject monsterAnimeBaseObject;
		
	//---------------------------------
	//	MonoBehaviour
	//---------------------------------
	protected override void Awake()
	{
		//	親クラスの処理
		base.Awake();

		// Restarting at LOAD_INIT makes every new instance reload its prefabs and reset its load
		// flags.
		mSeq = _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_ANIME_LOAD_INIT;
		
	}


	/// <summary>
	/// 表示
	/// </summary>
	public  override void ShowGUI()
	{
		// Before the base show runs, the shared dialog barrier is deactivated if that GUI exists.
		GUIBase common_dialog_barrier = GUIManager.GetGUI("CommonDialogBarrier");
		if (common_dialog_barrier != null)
		{
			common_dialog_barrier.gameObject.SetActive(false);
		}

		base.ShowGUI();
		
	}

	/// <summary>
	/// 非表示
	/// </summary>
	public override void HideGUI()
	{
		base.HideGUI();
	}




	// Update is called once per frame
	protected override void Update()
	{
		base.Update();

		// Each call handles exactly one state, so each transition takes effect on the following
		// frame.
		switch(mSeq)
		{

		case _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_ANIME_LOAD_INIT:
			animeRearLoad = false;
			animeFrontLoad = false;
			animeThumbLoad = false;
			animeMonsterLoad = false;

			// Counts of 6 or more are treated as 5; for example, 7 IDs load animationThumb5. A
			// count of 0 matches no branch and keeps the animationThumb1 default.
			int iconCount = monsterIDs.Count;
			if (iconCount >= 6) {
				iconCount = 5;
			}

			string animeFile = "animationThumb1";
			if(iconCount == 1) {
				animeFile = "animationThumb1";
			} else if(iconCount == 2) {
				animeFile = "animationThumb2";
			} else if(iconCount == 3) {
				animeFile = "animationThumb3";
			} else if(iconCount == 4) {
				animeFile = "animationThumb4";
			} else if(iconCount == 5) {
				animeFile = "animationThumb5";
			}

			Debug.Log("animeFile =" + animeFile);

			// Every callback instantiates its prefab hidden, parents it under this screen at
			// (-320, 568) with unit scale, and then raises its load flag. Only the z value
			// differs: thumb -3, front -2, monster -1, rear 0.
			StartCoroutine(AssetManager.St_LoadGameObjectAsync("MonsterAnimeNew/" + animeFile, animeFile, obj =>
			{
				animationThumbObject = (GameObject)GameObject.Instantiate(obj);
				animationThumbObject.SetActive(false);
				animationThumbObject.transform.parent = this.transform;
				animationThumbObject.transform.localPosition = new Vector3(-320, 568, -3.0f);
				animationThumbObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

				animeThumbLoad = true;
			}, true));

			StartCoroutine(AssetManager.St_LoadGameObjectAsync("MonsterAnimeNew/animationRear", "animationRear", obj =>
			{
				animationRearObject = (GameObject)GameObject.Instantiate(obj);
				animationRearObject.SetActive(false);
				animationRearObject.transform.parent = this.transform;
				animationRearObject.transform.localPosition = new Vector3(-320, 568, 0.0f);
				animationRearObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

				animeRearLoad = true;
			}, true));

			StartCoroutine(AssetManager.St_LoadGameObjectAsync("MonsterAnimeNew/animationFront", "animationFront", obj =>
			{
				animationFrontObject = (GameObject)GameObject.Instantiate(obj);
				animationFrontObject.SetActive(false);
				animationFrontObject.transform.parent = this.transform;
				animationFrontObject.transform.localPosition = new Vector3(-320, 568, -2.0f);
				animationFrontObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

				animeFrontLoad = true;
			}, true));

			// The monster is parented to monsterAnimeBaseObject rather than to this screen. Its
			// placement comes from the scale master data for mainMonsterID, and the same scale is
			// applied to x and y.
			StartCoroutine(AssetManager.St_LoadGameObjectAsync("MonsterAnimeNew/animationMonsterEvolve", "animationMonsterEvolve", obj =>
			{
				float setOffX = 0.0f;
				float setOffY = 0.0f;
				float setScale = 1.0f;

				masterDataManager.Instance.GetMonsterScaleForScreen(mainMonsterID, monsterScaleMasterData.TYPE.EVOLUTION_ANIM, out setOffX, out setOffY, out setScale);

				animationMonsterObject = (GameObject)GameObject.Instantiate(obj);
				animationMonsterObject.SetActive(false);
				animationMonsterObject.transform.parent = monsterAnimeBaseObject.transform;
				animationMonsterObject.transform.localPosition = new Vector3(setOffX, setOffY, -1.0f);
				animationMonsterObject.transform.localScale = new Vector3(setScale, setScale, 1.0f);

				animeMonsterLoad = true;
			}, true));




			evolveOffX = 0.0f;
			evolveOffY = 0.0f;
			evolveScale = 1.0f;
			// Looked up now but held back until the animation reaches frame 71.
			masterDataManager.Instance.GetMonsterScaleForScreen(changeMonsterID, monsterScaleMasterData.TYPE.EVOLUTION_ANIM, out evolveOffX, out evolveOffY, out evolveScale);

			mSeq = _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_ANIME_LOAD;
			break;
		case _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_ANIME_LOAD:
			// If any of the four callbacks never runs, the sequence stays in this state.
			if (animeRearLoad == true && animeFrontLoad == true && animeThumbLoad == true && animeMonsterLoad == true) {
				mSeq = _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_FADE_IN;
			}
			break;
		case _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_FADE_IN:
			
			// Waits for GUIMain's screen fade to finish so the animation does not start during the
			// transition.
			if( !GUIMain.runingInEffect ) {// フェード中かどうか
				mSeq = _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_ANIME_START;
			}
			break;

		case _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_ANIME_START:

			// This must run after all four loads, because it reads the renderers of every loaded
			// object. It also has to come before activation, so the objects first appear already
			// textured.
			setAnimation();

			// Each sprite is rewound to frame 0, set to play once and then shown. All four start
			// in the same frame so they stay in sync.
			animationThumbObject.GetComponent<SsSprite>().AnimFrame = 0;
			animationThumbObject.GetComponent<SsSprite>().Play();
			animationThumbObject.GetComponent<SsSprite>().PlayCount = 1;
			animationThumbObject.SetActive(true);

			animationRearObject.GetComponent<SsSprite>().AnimFrame = 0;
			animationRearObject.GetComponent<SsSprite>().Play();
			animationRearObject.GetComponent<SsSprite>().PlayCount = 1;
			animationRearObject.SetActive(true);

			animationFrontObject.GetComponent<SsSprite>().AnimFrame = 0;
			animationFrontObject.GetComponent<SsSprite>().Play();
			animationFrontObject.GetComponent<SsSprite>().PlayCount = 1;
			animationFrontObject.SetActive(true);

			animationMonsterObject.GetComponent<SsSprite>().AnimFrame = 0;
			animationMonsterObject.GetComponent<SsSprite>().Play();
			animationMonsterObject.GetComponent<SsSprite>().PlayCount = 1;
			animationMonsterObject.SetActive(true);

			// Sound slot 3 carries either the kakusei sound effect or the normal evolution sound
			// effect.
			if(isKakusei == true) {
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_MONSTER_UEVOLVE, false, false, 3);
			} else {
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUDN_SE_MONSTER_EVOLVE, false, false, 3);
			}

			mSeq = _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_ANIME;
			break;
		case _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_ANIME:
			
			// The thumbnail's frame drives effect timing through the windows [0,1), [40,41) and
			// [70,71). An effect is instantiated on every Update whose frame falls inside a
			// window.
			if(animationThumbObject.GetComponent<SsSprite>().AnimFrame >= 0 && animationThumbObject.GetComponent<SsSprite>().AnimFrame < 1) {
				effectObject.Add( (GameObject)GameObject.Instantiate(fxPrefab_start));
				effectObject[(effectObject.Count-1)].transform.parent = this.gameObject.transform;
			}
			if(animationThumbObject.GetComponent<SsSprite>().AnimFrame >= 40 && animationThumbObject.GetComponent<SsSprite>().AnimFrame < 41) {
				effectObject.Add( (GameObject)GameObject.Instantiate(fxPrefab_update));
				effectObject[(effectObject.Count-1)].transform.parent = this.gameObject.transform;
			}
			if(animationThumbObject.GetComponent<SsSprite>().AnimFrame >= 70 && animationThumbObject.GetComponent<SsSprite>().AnimFrame < 71) {
				if(isKakusei == true) {
					effectObject.Add( (GameObject)GameObject.Instantiate(fxPrefab_end_kakusei));
				} else {
					effectObject.Add( (GameObject)GameObject.Instantiate(fxPrefab_end));
				}
				effectObject[(effectObject.Count-1)].transform.parent = this.gameObject.transform;
			}
			// From frame 71 the monster object is moved and scaled to changeMonsterID's values on
			// every Update.
			if(animationMonsterObject.GetComponent<SsSprite>().AnimFrame >= 71) {
				animationMonsterObject.transform.localPosition = new Vector3(evolveOffX, evolveOffY, -1.0f);
				animationMonsterObject.transform.localScale = new Vector3(evolveScale, evolveScale, 1.0f);
			}
			// Only the thumbnail's end ends this state. touchFlg is cleared here so that only a
			// touch made during ANIME_LOOP counts.
			if(animationThumbObject.GetComponent<SsSprite>().IsAnimationFinished() == true) {
				touchFlg = false;
				mSeq = _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_ANIME_LOOP;
			}

			break;
		case _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_ANIME_LOOP:
			// A touch recorded during the loop closes the animation and opens the info dialog
			// once, because the state then moves to ANIME_END.
			if(touchFlg) {
				EndShinka();
				mSeq = _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_ANIME_END;
			}
			break;
		case _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_ANIME_END:
			break;
		}

	}

	/// <summary>
	/// タッチされた処理
	/// </summary>
	private void touchButton()
	{
		// In ANIME_LOOP a touch only sets the flag. In ANIME all four sprites jump to their end
		// frame and the screen closes immediately. Touches in any other state are ignored.
		if(mSeq == _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_ANIME_LOOP) {

			touchFlg = true;
		} else if(mSeq == _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_ANIME) {
			
			SsSprite mm = animationThumbObject.GetComponent<SsSprite>();
			mm.AnimFrame = mm.EndFrame;
			mm = animationRearObject.GetComponent<SsSprite>();
			mm.AnimFrame = mm.EndFrame;
			mm = animationFrontObject.GetComponent<SsSprite>();
			mm.AnimFrame = mm.EndFrame;
			mm = animationMonsterObject.GetComponent<SsSprite>();
			mm.AnimFrame = mm.EndFrame;

			EndShinka();
			mSeq = _SEQ_SSANIME_EVOLVE._SEQ_SSANIME_EVOLVE_ANIME_END;
		}
	}

	/// <summary>
	/// Callback for the info dialog. Its argument is not used, and it always requests the
	/// UIMonsterTop screen.
	/// </summary>
	private void ReturnToMonsterTop(int i)
	{	
		GUIMain.ReqScreen("UIMonsterTop", true);

	}
	/// <summary>
	/// Destroys every spawned effect, newest first, then shows UIMonsterInformationDLG. The monster
	/// view passed to that dialog is MonsterManager.monsterDataSelectionAfter.
	/// </summary>
	private void EndShinka()
	{

		for(int i = effectObject.Count-1;i >= 0; i--) {
			Destroy(effectObject[i]);
		}

		//進化完了通知
		GUIScreenMonsterInfoDLG.monsterView = MonsterManager.monsterDataSelectionAfter;
		GUIMain.ShowCommonDialog(ReturnToMonsterTop, "UIMonsterInformationDLG", true);
		return;
	}



	/// <summary>
	/// Assigns textures to the four loaded sprites and the background materials by matching
	/// substrings of the material names. Materials whose names match nothing keep the textures they
	/// shipped with.
	/// </summary>
	private void setAnimation()
	{

		int iconCount = monsterIDs.Count;
		if(iconCount >= 6) {
			iconCount = 5;
		}

		//テクスチャのリザルト
		Material[] thumbRender = animationThumbObject.renderer.sharedMaterials;
		Material[] rearRender = animationRearObject.renderer.sharedMaterials;
		Material[] frontRender = animationFrontObject.renderer.sharedMaterials;
		Material[] animeMonsterRender = animationMonsterObject.renderer.sharedMaterials;

		Texture atlasTex = AssetManager.LoadTexture("Images/SpriteStudioImage/MonsterAnime/atlasMain", 1, 1, TextureFormat.ARGB4444, false, false);
		for(int i = 0; i < frontRender.Length;i++) {
			if(frontRender[i] != null) {
				// The front layer takes the atlas on both AddAlpha and MixAlpha materials. The
				// rear layer takes it only on MixAlpha, and the thumbnail only on AddAlpha.
				if(frontRender[i].name.Contains("atlasMain_Mat_NonColorAddAlpha") || frontRender[i].name.Contains("atlasMain_Mat_NonColorMixAlpha")) {
					frontRender[i].mainTexture = atlasTex;
				}
			}
		}

		for(int i = 0; i < rearRender.Length;i++) {
			if(rearRender[i] != null) {
				if(rearRender[i].name.Contains("atlasMain_Mat_NonColorMixAlpha")) {
					rearRender[i].mainTexture = atlasTex;

				}
			}
		}
		for(int i = 0; i < thumbRender.Length;i++) {
			if(thumbRender[i] != null) {
				if(thumbRender[i].name.Contains("atlasMain_Mat_NonColorAddAlpha")) {
					thumbRender[i].mainTexture = atlasTex;
				}
			}
		}
			
		for(int i = 0; i < animeMonsterRender.Length;i++) {
			if(animeMonsterRender[i] != null) {
				if(animeMonsterRender[i].name.Contains("tmpMonsterDetail_01_Mat_NonColorMixAlpha")) {
					// Detail slot 01 shows mainMonsterID and slot 02 shows changeMonsterID, which
					// lets the animation show the monster before and after.
					MonsterManager.SetMonsterTexture(animeMonsterRender[i], mainMonsterID);
				}
			}
		}

		for(int i = 0; i < animeMonsterRender.Length;i++) {
			if(animeMonsterRender[i] != null) {
				if(animeMonsterRender[i].name.Contains("tmpMonsterDetail_02_Mat_NonColorMixAlpha")) {
					MonsterManager.SetMonsterTexture(animeMonsterRender[i], changeMonsterID);
				}
			}
		}

		Texture attributeTex = null;
		monsterMasterData msterMstData = masterDataManager.Instance.getMonsterMasterData(changeMonsterID);
		// Attributes 1 to 5 each choose a texture. Any other value leaves attributeTex null, and
		// the rear attribute material then keeps its current texture.
		if(msterMstData.Attribute == 1) { //ひ
			attributeTex = (Texture)Resources.Load("Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_hi");
		} else if(msterMstData.Attribute == 2) { //み
			attributeTex = (Texture)Resources.Load("Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_mizu");
		} else if(msterMstData.Attribute == 3) { //か
			attributeTex = (Texture)Resources.Load("Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_kaze");
		} else if(msterMstData.Attribute == 4) { //ひ
			attributeTex = (Texture)Resources.Load("Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_hikari");
		} else if(msterMstData.Attribute == 5) { //や
			attributeTex = (Texture)Resources.Load("Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_yami");
		}

		for(int i = 0; i < rearRender.Length;i++) {
			if(rearRender[i] != null) {
				if(rearRender[i].name.Contains("tmpAttribute_Mat_NonColorMulAlpha")) {
					if(attributeTex != null) {
						rearRender[i].mainTexture = attributeTex;
					}
				}
			}
		}

		string iconName;
		// Every branch fills the same values, so icon index j always goes to slot j+1. For
		// example, j = 0 targets "tmpMonsterIcon_01_Mat_NonColorMixAlpha".
		int[] changeArray = new int[5];
		if(iconCount == 1) {
			changeArray[0] = 1;
			changeArray[1] = 2;
			changeArray[2] = 3;
			changeArray[3] = 4;
			changeArray[4] = 5;
		} else if(iconCount == 2) {
			changeArray[0] = 1;
			changeArray[1] = 2;
			changeArray[2] = 3;
			changeArray[3] = 4;
			changeArray[4] = 5;
		} else if(iconCount == 3) {
			changeArray[0] = 1;
			changeArray[1] = 2;
			changeArray[2] = 3;
			changeArray[3] = 4;
			changeArray[4] = 5;
		} else if(iconCount == 4) {
			changeArray[0] = 1;
			changeArray[1] = 2;
			changeArray[2] = 3;
			changeArray[3] = 4;
			changeArray[4] = 5;
		} else {
			changeArray[0] = 1;
			changeArray[1] = 2;
			changeArray[2] = 3;
			changeArray[3] = 4;
			changeArray[4] = 5;
		}

		// Only the first iconCount IDs are used, so with 7 IDs the last two get no icon.
		for(int j = 0; j < iconCount; j++) { //素材に差し替える
			// The {0:0000} format zero-pads the ID to four digits; for example, ID 42 becomes
			// MonsterIcon_0042.
			string tmpString = string.Format("Images/MonsterIcons/MonsterIcon_{0:0000}", monsterIDs[j]);
			Texture tmpTexture = AssetManager.LoadTexture(tmpString, 1, 1, TextureFormat.RGBA4444, false, false);

			for(int i = 0; i < thumbRender.Length; i++) { 
				iconName = string.Format("tmpMonsterIcon_{0:00}_Mat_NonColorMixAlpha", changeArray[j]);
				if(thumbRender[i] != null) {
					if(thumbRender[i].name.Contains(iconName)) {
						thumbRender[i].mainTexture = tmpTexture;
					}
				}
			}
		}

		// Background textures are put on the serialized materials, and the background sprite gets
		// its animation from the asset database. Its PlayCount is set to 0, unlike the four layer
		// sprites, which use 1.
		Texture tex2 = AssetManager.LoadTexture("Images/SpriteStudioImage/MonsterAnime/MonsterAnimebackground/MonsterAnime_background_02", 1, 1, TextureFormat.ARGB4444, false, false);
		baseBg1.mainTexture = tex2;
		Texture tex3 = AssetManager.LoadTexture("Images/SpriteStudioImage/MonsterAnime/MonsterAnimebackground/MonsterAnime_background_AddClor", 1, 1, TextureFormat.ARGB4444, false, false);
		baseBg2.mainTexture = tex3;
		animationBgObject.Animation = _ssDatabase.GetAnime("MonsterEnhance_bg_ssa");
		animationBgObject.PlayCount = 0;

	}

}
