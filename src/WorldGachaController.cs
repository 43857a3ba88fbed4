/*
 * Plays a world-clear reward sequence as a state machine. Start stops the music and enters the
 * fade-in, and every later phase is entered through StartPhase, called from an earlier StartPhase,
 * from Update once a polled condition holds, or from touchScreenEvent. Two animation prefabs load
 * asynchronously, and Update waits for each field to become non-null before filling their shared
 * materials with monster, egg, rarity and comment textures. The sequence ends by fading a white
 * screen and showing the earned monster in a dialog; that dialog's button calls nextBtnEvent,
 * which messages the parent and destroys this object.
 */
using UnityEngine;
using System;

public class WorldGachaController : MonoBehaviour
{
	/// <summary>
	/// Member order is the phase order: NextPhase advances by adding one to the enum value, so
	/// reordering or inserting members changes which phase follows which.
	/// </summary>
	public enum _SEQ_SP_ANIM
	{
		_NONE,
		_FADE_IN,
		_WORLD_CLEAR_SP_ANIM_LOAD,
		_WORLD_CLEAR_SP_ANIM_START,
		_WORLD_CLEAR_SP_ANIM_END,
		_WORLD_CLEAR_SP_ANIM_END_WAIT,
		_WORLD_GACHA_SP_ANIM_LOAD,
		_WORLD_GACHA_SP_ANIM_START,
		_WORLD_GACHA_SP_ANIM_BREAK,
		_WORLD_GACHA_SP_ANIM_END,
		_WORLD_CLEAR_FINISHED,
		_WORLD_CLEAR_FINISHED_END
	}

	// 終了時に投げるメッセージ用
	public static string funcName = string.Empty;

	/// <summary>
	/// StartPhase sets this before running a phase's entry work, so a NextPhase call made inside
	/// StartPhase advances from the new phase, not the old one.
	/// </summary>
	_SEQ_SP_ANIM spAnimSeq;
	/// <summary>
	/// Set by the asynchronous load callback; Update polls it for null during the load phase, so it
	/// must stay null until the instance exists.
	/// </summary>
	private GameObject		worldClearSpAnim;
	private Material		rarityMat12;
	private Material		commentMat12;
	private GameObject		worldGachaSpAnim;
	private Material		gachaMonsMat;
	private GameObject		gachaMonsObj;
	private Material		gachaAttMat;
	private Material		gachaEggMat;
	[SerializeField] private exSprite BG;
	/// <summary>
	/// Twelve boss slots and twelve egg slots, each bound by SetMaterialClear to a shared material
	/// of the clear animation by name; a slot's index is the position in the reordered list of
	/// earned monster ids.
	/// </summary>
	private Material[]		bossMatArray12 = new Material[12];
	private Material[]		eggMatArray12 = new Material[12];
	/// <summary>
	/// Found as a child of this object in SetMaterialClear and used only in the finished phase, so
	/// that method must run first.
	/// </summary>
	private GameObject		whiteScreen;
	// 獲得モンスターを表示するときに利用
	private MonsterData		md;
	private bool			bBoss9;
	/// <summary>
	/// Created in SetMaterialGacha and kept inactive until the break phase turns it on.
	/// </summary>
	private GameObject		eggBreaking;
	// Use this for initialization
	void Awake ()
	{
		bBoss9 = false;
		Debug.Log("12");
	}
	void Start ()
	{
		GameSoundManager.Instance.stopBGM();
		StartPhase(_SEQ_SP_ANIM._FADE_IN);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Checks each frame for the condition that ends the current phase; phases with an empty
		// case move on through their entry code, a touch or the dialog button instead.
		switch( spAnimSeq ){
		case _SEQ_SP_ANIM._FADE_IN:
			// Alpha grows by 0.02 per frame from zero, so the fade to opaque takes about 50 frames
			// while the color stays black.
			BG.color = new Color( 0.0f, 0.0f, 0.0f, BG.color.a + 0.02f );
			if( 1.0f <= BG.color.a ){
				NextPhase();
			}
			break;
		case _SEQ_SP_ANIM._WORLD_CLEAR_SP_ANIM_LOAD:
			// Stays null until the load callback has run; the materials are set before the start
			// phase activates the animation, so its first shown frame already has them.
			if( null != worldClearSpAnim ){
				// マテリアルの設定
				SetMaterialClear();
				NextPhase();
			}
			break;
		case _SEQ_SP_ANIM._WORLD_CLEAR_SP_ANIM_START:
			break;
		case _SEQ_SP_ANIM._WORLD_CLEAR_SP_ANIM_END:
			if( true == worldClearSpAnim.GetComponent<SsSprite>().IsAnimationFinished() ){
				NextPhase();
			}
			break;
		case _SEQ_SP_ANIM._WORLD_CLEAR_SP_ANIM_END_WAIT:
			break;
		case _SEQ_SP_ANIM._WORLD_GACHA_SP_ANIM_LOAD:
			if( null != worldGachaSpAnim ){
				// マテリアルの設定
				SetMaterialGacha();
				NextPhase();
			}
			break;
		case _SEQ_SP_ANIM._WORLD_GACHA_SP_ANIM_START:
			// Once the child sprite's animation reaches frame 67, the sequence moves to the
			// egg-break phase and the animation keeps playing.
			if( 67.0f <= worldGachaSpAnim.GetComponentInChildren<SsSprite>().AnimFrame ){
				NextPhase();
			}
			break;
		case _SEQ_SP_ANIM._WORLD_GACHA_SP_ANIM_BREAK:
			break;
		case _SEQ_SP_ANIM._WORLD_GACHA_SP_ANIM_END:
			if( true == worldGachaSpAnim.GetComponentInChildren<SsSprite>().IsAnimationFinished() ){
				NextPhase();
			}
			break;
		case _SEQ_SP_ANIM._WORLD_CLEAR_FINISHED:
			break;
		case _SEQ_SP_ANIM._WORLD_CLEAR_FINISHED_END:
			break;
		}
	}

	/// <summary>
	/// Records the phase, then runs its entry work; the start and break phases call NextPhase from
	/// here, so one call can pass through two phases in the same frame.
	/// </summary>
	void StartPhase( _SEQ_SP_ANIM inPhase )
	{
		Debug.Log( "2 - StartPhase - spAnimSeq : " + inPhase );
		spAnimSeq = inPhase;
		switch( inPhase ){
		case _SEQ_SP_ANIM._FADE_IN:
			// Begins fully transparent so the fade driven by Update starts from zero.
			BG.color = new Color( 0.0f, 0.0f, 0.0f, 0.0f );
			break;
		case _SEQ_SP_ANIM._WORLD_CLEAR_SP_ANIM_LOAD:

		{
			// ワールドクリアスプライトの読み込みと生成
			bool			loadFromBundle	= true;
            string path = "WorldClear12/WorldClearSpAnim12";
            string objName = "WorldClearSpAnim12";

            // The callback runs only when the asset has loaded, possibly several frames later;
            // Update picks up the instance by polling the field.
            StartCoroutine( AssetManager.St_LoadGameObjectAsync( path, objName, delegate( UnityEngine.Object obj ) {
				Debug.Log( "set from bundle" );
				worldClearSpAnim = (GameObject)UnityEngine.Object.Instantiate( obj );
				worldClearSpAnim.transform.parent		= this.gameObject.transform;
                // 12体目の出現で演出位置修正
                worldClearSpAnim.transform.localPosition = new Vector3(-317, 508, 0);
                return;
			}, loadFromBundle  ));
		}
			break;
		case _SEQ_SP_ANIM._WORLD_CLEAR_SP_ANIM_START:
			if (FakeDialog.s_Instance != null) {
				FakeDialog.s_Instance.ClosePanel(true);
			}
			// Music drops to 0.3 while the effects play and goes back to 1.0 in the finished
			// phase.
			GameSoundManager.Instance.changeBGMVolume( 0.3f );
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_WORLD_CLEAR1, false, false, 3 );
			worldClearSpAnim.SetActive( true );
			// Goes straight on to the end phase, where Update waits for the clear animation to
			// finish.
			NextPhase();
			break;
		case _SEQ_SP_ANIM._WORLD_CLEAR_SP_ANIM_END:
			break;
		case _SEQ_SP_ANIM._WORLD_CLEAR_SP_ANIM_END_WAIT:
		{
			// ワールドガチャスプライトの読み込みと生成
			bool			loadFromBundle	= true;
			// The gacha animation starts loading while the sequence waits for a touch, so the load
			// can overlap the wait; the gacha load phase then only needs the field to be set.
			StartCoroutine( AssetManager.St_LoadGameObjectAsync("WorldGacha/WorldGachaSpAnim", "WorldGachaSpAnim", delegate( UnityEngine.Object obj ) {
				Debug.Log( "set from bundle" );
				worldGachaSpAnim = (GameObject)UnityEngine.Object.Instantiate( obj );
				worldGachaSpAnim.transform.parent		= this.gameObject.transform;
				worldGachaSpAnim.transform.localPosition= new Vector3( -320, 568, 0 );
				// Kept hidden until the gacha start phase, which also hides the clear animation.
				worldGachaSpAnim.SetActive( false );
				return;
			}, loadFromBundle  ));
		}
			break;
		case _SEQ_SP_ANIM._WORLD_GACHA_SP_ANIM_LOAD:
			break;
		case _SEQ_SP_ANIM._WORLD_GACHA_SP_ANIM_START:
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_WORLD_GACHA, false, false, 3 );
			worldClearSpAnim.SetActive( false );
			worldGachaSpAnim.SetActive( true );
			break;
		case _SEQ_SP_ANIM._WORLD_GACHA_SP_ANIM_BREAK:
			// eggBreaking comes from SetMaterialGacha, which the gacha load phase runs before this
			// phase.
			eggBreaking.SetActive( true );
			NextPhase();
			break;
		case _SEQ_SP_ANIM._WORLD_GACHA_SP_ANIM_END:
			break;
		case _SEQ_SP_ANIM._WORLD_CLEAR_FINISHED:
			if( worldGachaSpAnim != null ){
				worldGachaSpAnim.SetActive( false );
			}
			whiteScreen.SetActive( true );
			// マテリアルのアルファテクスチャを変更
			iTween.FadeTo( whiteScreen, iTween.Hash("alpha", 0, 
													"time", 1.0f,
	                                       			"easetype", iTween.EaseType.linear ) );
			// Builds the earned monster from the clear bonus data, makes its icon and hands it to
			// the information dialog; nextBtnEvent is the dialog's callback and does the teardown.
			md = MonsterManager.ReplaceUserMonster( new MonsterData(), masterDataManager.Instance.worldQuestData.dungeonResultData.ClearBonusMonster );
			md = MonsterManager.CreateMonsterIcon( md, null, false, true, true );
			GUIScreenMonsterInfoDLG.monsterView = md;
			GUIMain.ShowCommonDialog( nextBtnEvent, "UIMonsterInformationDLG", true );
			GameSoundManager.Instance.changeBGMVolume( 1.0f );
			// フラグを適当に消しておく（タイトルに帰ったときイベント終了演出を回避する）
			masterDataManager.Instance.worldQuestData.dungeonResultData.ClearBonusMonsterIds = new int[0];

			break;
		case _SEQ_SP_ANIM._WORLD_CLEAR_FINISHED_END:
			// Notifies the parent by the method name held in funcName, so funcName must be set and
			// this object must have a parent; it then frees the monster prefab and this object.
			gameObject.transform.parent.SendMessage( funcName );
			if( md != null ) {
				Destroy( md.MonsterPrefab );
			}
            GameObject.Destroy( this.gameObject );
			break;
        }
	}
	
	void NextPhase()
	{
		Debug.Log( "1 - NextPhase - spAnimSeq : " + spAnimSeq );
		int	nextPhaseId;
		// Example: from _FADE_IN (1) the next phase is _WORLD_CLEAR_SP_ANIM_LOAD (2).
		nextPhaseId = (int)spAnimSeq + 1;
		StartPhase((_SEQ_SP_ANIM)nextPhaseId);
	}
	
	void touchScreenEvent()
	{
		// Acts only while the sequence waits after the clear animation; touches in any other phase
		// do nothing.
		if( spAnimSeq == _SEQ_SP_ANIM._WORLD_CLEAR_SP_ANIM_END_WAIT ){
			NextPhase();
		}
	}

	void nextBtnEvent( int i )
	{
		// Same teardown as the final phase: message the parent, destroy the monster prefab if one
		// was made, then destroy this object.
		gameObject.transform.parent.SendMessage( funcName );
		if( md != null ) {
			Destroy( md.MonsterPrefab );
		}
        GameObject.Destroy( this.gameObject );
	}

	/// <summary>
	/// ワールドクリア演出のマテリアルの設定
	/// </summary>
	void SetMaterialClear()
	{
		string					imagePath;
		monsterMasterData		mmd = null;

		// Slots are bound by matching substrings of material names, and a material that matches
		// nothing is left alone; these are shared materials, so the textures set below reach every
		// renderer that uses them.
		Material[] materials = worldClearSpAnim.renderer.sharedMaterials;
		
		for( int i = 0; i < materials.Length; i++ )
		{
			if( materials[i] != null && materials[i].name.Contains("06_SSR_Mat_NonColorMixAlpha")){
				rarityMat12 = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("WorldGachaComment_01_Mat_NonColorMixAlpha")){
				commentMat12 = materials[i];
			}
			// Boss
			if( materials[i] != null && materials[i].name.Contains("boss4g_Mat_NonColorMixAlpha")){
				bossMatArray12[0] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("boss256_01_Mat_NonColorMixAlpha")){
				bossMatArray12[1] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("boss256_02_Mat_NonColorMixAlpha")){
				bossMatArray12[2] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("boss256_03_Mat_NonColorMixAlpha")){
				bossMatArray12[3] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("boss256_05_Mat_NonColorMixAlpha")){
				bossMatArray12[4] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("boss256_06_Mat_NonColorMixAlpha")){
				bossMatArray12[5] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("boss256_07_Mat_NonColorMixAlpha")){
				bossMatArray12[6] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("boss256_08_Mat_NonColorMixAlpha")){
				bossMatArray12[7] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("boss256_10_Mat_NonColorMixAlpha")){
				bossMatArray12[8] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("boss256_11_Mat_NonColorMixAlpha")){
				bossMatArray12[9] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("boss256_12_Mat_NonColorMixAlpha")){
				bossMatArray12[10] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("boss256_13_Mat_NonColorMixAlpha")){
				bossMatArray12[11] = materials[i];
			}
			// エッグパターン用
			if( materials[i] != null && materials[i].name.Contains("egg4_Mat_NonColorMixAlpha")){
				eggMatArray12[0] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("egg1_Mat_NonColorMixAlpha")){
				eggMatArray12[1] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("egg2_Mat_NonColorMixAlpha")){
				eggMatArray12[2] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("egg3_Mat_NonColorMixAlpha")){
				eggMatArray12[3] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("egg5_Mat_NonColorMixAlpha")){
				eggMatArray12[4] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("egg6_Mat_NonColorMixAlpha")){
				eggMatArray12[5] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("egg7_Mat_NonColorMixAlpha")){
				eggMatArray12[6] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("egg8_Mat_NonColorMixAlpha")){
				eggMatArray12[7] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("egg9_Mat_NonColorMixAlpha")){
				eggMatArray12[8] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("egg10_Mat_NonColorMixAlpha")){
				eggMatArray12[9] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("egg11_Mat_NonColorMixAlpha")){
				eggMatArray12[10] = materials[i];
			}
			if( materials[i] != null && materials[i].name.Contains("egg12_Mat_NonColorMixAlpha")){
				eggMatArray12[11] = materials[i];
			}
		}
		
		whiteScreen = gameObject.transform.FindChild("WhiteScreen").gameObject;

		// Ids of the earned monsters; the loop below swaps the rarest to index 0. Example: ids {5,
		// 8, 3} with 3 the rarest give i2 = 2, and the array becomes {3, 8, 5}.
		int[] bosss = masterDataManager.Instance.worldQuestData.dungeonResultData.ClearBonusMonsterIds;
		int i2, tmp;
		// 最もレアなモンスターを探して先頭に持ってくる
		for (i2 = 0; i2 < bosss.Length; i2++) {
			if (bosss [i2] == masterDataManager.Instance.worldQuestData.dungeonResultData.GetHighRareMonsterIdFromClearBonusMonsterIds ()) {
				break;
			}
		}
		tmp = bosss [i2];
		bosss [i2] = bosss [0];
		bosss [0] = tmp;

		// Boss部分のマテリアルの設定
		for( int i = 0; i < bossMatArray12.Length; i++ ){
			// バグ潰し
			bossMatArray12[i].mainTexture = null;
		}
		// Textures were cleared first, so slots past the number of ids end up with no texture.
		// Only the first, rarest id uses the monster texture routine; the others load an image
		// named by the id in four digits, e.g. id 42 gives WorldGachaMonster_0042.
		for( int i = 0; i < bosss.Length && i < bossMatArray12.Length; i++ ){
			if( i == 0 ){
				// 先頭にモンスター合成演出のテクスチャを持ってきている
				MonsterManager.SetMonsterTexture( bossMatArray12[i], bosss[i] );
			}else {
				imagePath = "Images/WorldGachaMonster/WorldGachaMonster_" + bosss[i].ToString( "D4" );
				bossMatArray12[i].mainTexture = AssetManager.LoadTexture( imagePath, 1, 1, TextureFormat.RGBA4444, false, false );
			}
		}

		// Egg部分のマテリアルの設定、Bossモンスター分を全て設定する
		for( int i = 0; i < eggMatArray12.Length; i++ ){
			// バグ潰し
			eggMatArray12[i].mainTexture = null;
		}
		// Each egg slot shows the egg for the monster at the same index. Tribe 9 gets a fixed
		// image and any other tribe uses its rarity in two digits, so Rare 5 loads egg_05; an id
		// without master data leaves its slot empty.
		for( int i = 0; i < bosss.Length && i < eggMatArray12.Length; i++ ){
			mmd = masterDataManager.Instance.getMonsterMasterData( bosss[i] );
			if( null != mmd ){
				// ドッペルゲンガー
				if( 9 == mmd.Tribe ){
					imagePath = "Images/MiniEggRarity/egg_kyouka";
				// それ以外
				}else {
					imagePath = string.Format( "Images/MiniEggRarity/egg_{0:00}", mmd.Rare );
				}
                eggMatArray12[i].mainTexture = AssetManager.LoadTexture(imagePath, 1, 1, TextureFormat.RGBA4444, false, false);
			}
		}

		// 一番レアのBossモンスターを取得、レアリティ用
		if (0 < bosss.Length) {
			// The rarity image follows the rarest monster, e.g. Rare 5 loads GachaRarity_05.
			mmd = masterDataManager.Instance.getMonsterMasterData (masterDataManager.Instance.worldQuestData.dungeonResultData.GetHighRareMonsterIdFromClearBonusMonsterIds ());
			if (null != mmd) {

				imagePath = string.Format ("Images/GachaRarity/GachaRarity_{0:00}", mmd.Rare);
                rarityMat12.mainTexture = AssetManager.LoadTexture(imagePath, 1, 1, TextureFormat.RGBA4444, false, false);
			}
		}
		// ワールドクリア演出の途中のコメント
		imagePath = string.Format( "Images/WorldGachaComment/WorldGachaComment_{0:00}", masterDataManager.Instance.getWorldIndexFromWorldId( GameManager.instance.SelectWorldId ) );
        // The comment image is chosen by the index of the selected world, formatted as two digits.
        commentMat12.mainTexture = AssetManager.LoadTexture(imagePath, 1, 1, TextureFormat.RGBA4444, false, false);
	}

	/// <summary>
	/// ワールドガチャ演出のマテリアルの設定
	/// </summary>
	void SetMaterialGacha()
	{
		// Binds three materials by name across the gacha animation's children, and remembers the
		// child holding the monster material so that it can be placed and scaled.
		string					imagePath;
		int						bossMonsterId = 0;
		monsterMasterData		mmd = null;
				
		foreach( Transform child in worldGachaSpAnim.transform ){
			Material[] materials = child.renderer.sharedMaterials;
			for( int i = 0; i < materials.Length; i++ )
			{
				if( materials[i] != null && 
					materials[i].name.Contains("tmpMonsterDetail_01_Mat_NonColorMixAlpha")){
					gachaMonsMat = materials[i];
					gachaMonsObj = child.gameObject;
				}
				if( materials[i] != null && materials[i].name.Contains("tmpAttribute_Mat_NonColorMulAlpha")){
					gachaAttMat = materials[i];
				}
				if( materials[i] != null && materials[i].name.Contains("tmpEgg_Mat_NonColorMixAlpha")){
					gachaEggMat = materials[i];
				}
			}
		}
		
		// The shown monster is the single clear bonus id, not the reordered list used by
		// SetMaterialClear.
		bossMonsterId = masterDataManager.Instance.worldQuestData.dungeonResultData.ClearBonusMonsterId;
		MonsterManager.SetMonsterTexture( gachaMonsMat, bossMonsterId );

		// モンスターの立ち絵の位置を調整する
		float	x = 0;
		float	y = 0;
		float	s = 1f;
		// Position and scale come from per-monster screen data for the shake animation; the
		// monster sits at z -1 and is scaled only in x and y.
		masterDataManager.Instance.GetMonsterScaleForScreen( bossMonsterId, monsterScaleMasterData.TYPE.SHAKE_ANIM, out x, out y, out s );
		gachaMonsObj.transform.localPosition = new Vector3( x, y, -1.0f );
		gachaMonsObj.transform.localScale = new Vector3( s, s, 1.0f );

		mmd = masterDataManager.Instance.getMonsterMasterData( bossMonsterId );
		if( null != mmd ){
			// Attribute values 1 to 5 each pick an attribute image; any other value leaves the
			// material's texture unchanged.
			if( 1 == mmd.Attribute ){
				Texture2D tex = Resources.Load( "Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_hi" ) as Texture2D;
				gachaAttMat.mainTexture = tex;
			}else if( 2 == mmd.Attribute ){
				Texture2D tex = Resources.Load( "Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_mizu" ) as Texture2D;
				gachaAttMat.mainTexture = tex;
			}else if( 3 == mmd.Attribute ){
				Texture2D tex = Resources.Load( "Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_kaze" ) as Texture2D;
				gachaAttMat.mainTexture = tex;
			}else if( 4 == mmd.Attribute ){
				Texture2D tex = Resources.Load( "Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_hikari" ) as Texture2D;
				gachaAttMat.mainTexture = tex;
			}else if( 5 == mmd.Attribute ){
				Texture2D tex = Resources.Load( "Images/SpriteStudioImage/MonsterAnime/MonsterAnimeattribute/MonsterAnime_attribute_yami" ) as Texture2D;
				gachaAttMat.mainTexture = tex;
			}
		}
		
		if( null != mmd ){
			// Uses the same egg choice as the break effect below: tribe 9 takes pattern 07 and
			// others their rarity, so Rare 3 gives tmpEgg_03.
			if( 9 == mmd.Tribe ){
				imagePath = "Images/EggPattern/tmpEgg_07";
			}else {
				imagePath = string.Format( "Images/EggPattern/tmpEgg_{0:00}", mmd.Rare );
			}
            gachaEggMat.mainTexture = AssetManager.LoadTexture(imagePath, 1, 1, TextureFormat.RGBA4444, false, false);
		}

		// The break effect is created now, placed at this object's origin and hidden; the break
		// phase activates it.
		eggBreaking = Instantiate( Resources.Load( "Images/SpriteStudioImage/MonsterAnime/Particle/eggBreaking0" ) ) as GameObject;
        eggBreaking.transform.parent = this.gameObject.transform;
		eggBreaking.transform.localPosition= Vector3.zero;

		if( null != mmd ){
			if( 9 == mmd.Tribe ){
				imagePath = "Images/EggPattern/tmpEgg_07";
			}else {
				imagePath = string.Format( "Images/EggPattern/tmpEgg_{0:00}", mmd.Rare );
			}
			// renderer.material gives this particle renderer its own material instance, so setting
			// the egg texture here does not change other objects.
			eggBreaking.transform.FindChild("Effect/Egg").gameObject.particleSystem.renderer.material.mainTexture =  AssetManager.LoadTexture(imagePath, 1, 1, TextureFormat.RGBA4444, false, false);
		}
		eggBreaking.SetActive( false );
	}
}
