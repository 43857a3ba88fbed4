//
// class CSAnimation_Gatcha
//


using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays a gacha reveal in Unity: eggs jump out of a pot, gather into a rotating ring, and each is
/// cracked open in turn to show a monster card with rarity stars. Start places one cloned egg per
/// result on a ring, hides the scene pieces and starts toTsubo, which pans the camera and sets
/// resumePlay; Update then waits for a touch, or the static bDebugSS flag, before launching
/// tsuboAnimation. tsuboAnimation hands off to animateThree, which walks the eggs and for each
/// awaits checkEgg, which awaits animateFour, which awaits starCopy. The per-egg arrays starRare,
/// monsterGetNo, monsterRare, doubleEgg and monsterIds must be filled index for index, with at
/// least eggNumber entries, before Start runs. shortcutPlay is set true at the pot and again at
/// each card, and a touch in Update clears it to skip the remaining slow steps; shortcut carries
/// the previous card's value and picks the longer or shorter waits.
/// </summary>
public class CSAnimation_Gatcha : MonoBehaviour {
	public bool isRareGatcha;
	public GameObject CameraObj;
	public GameObject eggObj;
	public GameObject eggObjRoot;
	public GameObject eggHakaiObj;
	public GameObject eggCrackObject;
	public GameObject eggRoot;
	public GameObject eggRotateRoot;
	public GameObject effectText;
	public GameObject nikotamaText;
	public GameObject effectWhite;
	public GameObject effectWhite2;
	public GameObject particleBurst;
	public GameObject particleBurstSmall;
	public GameObject particleTsubo;
	public GameObject particleTouch;
	public GameObject particleGlow;
	public GameObject particleDust;
	public GameObject particleThunder;
	public GameObject particleThunder2;
	public GameObject monsterRoot;
	public GameObject monsterCard;
	public GameObject textObj;
	public GameObject starRareObj;
	public GameObject particleTwinkle;
	public GameObject lightbg; 
	public GameObject cardBGp1;
	public GameObject cardBGp2;
	public GameObject cardBGp3;
	public GameObject bgRock;  
	public GameObject vName;
	public GameStringsFont monsterName;
	
	public GameObject gatyaNormal;
	public GameObject gatyaRare;
	public GameObject drgLRare;
	public GameObject drgRRare;
	public GameObject drgLNormal;
	public GameObject drgRNormal;
	public GameObject tsuboNormal;
	public GameObject tsuboRare;
	public GameObject tsuboRareEX;
	public GameObject gachaParticleSSR;
	public GameObject gachaParticle1;
	public GameObject gachaParticle2;
	public GameObject gachaParticle3;
	public GameObject gachaParticle4;
	public GameObject gachaParticle5;
	public GameObject gachaParticle6;
	public GameObject eggShadow;
	public GameObject eggBreakRoot;
	public exBitmapFont			exbfMonsterName;
	Color eggCrackMat;
	public GameObject eggCrackMat1;
	public GameObject eggCrackMat2;
	public GameObject eggCrackMat3;
	public GameObject eggCrackMat4;

//public variable
public string VariableInt = "▼-------Variables-------▼";
	
	//ガチャの数　1か10
	public int eggNumber = 10;
	//卵一覧の働きを果たす配列 starRare[]に星の数、monsterGetNo[]にモンスター（カード背景）のテクスチャ№が入っていれば後はここから始まる
	public int[] starRare = new int[10];
	/// <summary>
	/// Index into monsterMaterial for each egg's card texture.
	/// </summary>
	public int[] monsterGetNo = new int[10];
	/// <summary>
	/// Copied into chosenStreak for the egg being shown.
	/// </summary>
	public int[] monsterRare = new int[10];
	/// <summary>
	/// Per-egg variant code. A value of 1 adds 10 to the EggTex index, shows the Wing child,
	/// enlarges the egg and runs the long checkEgg sequence. A value of 3 adds 20 to the index. Any
	/// other value uses starRare as the index directly.
	/// </summary>
	public int[] doubleEgg = new int[10];
	public Vector2[] monsterOffset = new Vector2[10];
//public texture
public string VariableMat = "▼--------Textures--------▼";
	public Texture[] monsterMaterial = new Texture[5];
	/// <summary>
	/// Indexed by starRare plus 0, 10 or 20, depending on doubleEgg.
	/// </summary>
	public Texture[] EggTex = new Texture[7]; //シルエット６種とにこたま
//public egg material
public Material[] textMaterial = new Material[7];
  //スタート時に三つ目の顔の卵だけを出せばいい
	//モンスターのID
	public int[] monsterIds = new int[10];
//Do not Touch
public string NoTouch = "▼------Don't touch------▼";
	//壺から出た卵の状態の親オブジェクト達
	public GameObject[] eggArrayRoot = new GameObject[10];
	//卵のクローン達。配列にしておかないと卵の毎にアニメションを変えられない
	public GameObject[] cloneEgg = new GameObject[10];
	
/// <summary>
/// Every wait_ field is a time in seconds passed to WaitForSeconds, so these values set the pacing
/// of the whole sequence.
/// </summary>
public float wait_BeforeCamera = 0.6f;        //カメラが壺を追うように
public float wait_AfterCamera = 0.6f;         //卵が壺から出るように
public float wait_TsuboAnime = 0.4f;          //落とし穴発動壺アニメ
public float wait_BeforeTsuboNiko = 0.1f;     //にこたまの時の待ち時間
public float wait_AfterTsuboNiko = 0.3f;      //にこたまの時の待ち時間
public float wait_BeforeTsuboNorm = 0.1f;     //にこたまじゃないときの待ち時間
public float wait_AfterTsubo1 = 0.4f;         //落とし穴発動後の卵の登場感覚
public float wait_AfterTsubo2 = 0.6f;         //落とし穴発動後の全体の余韻

public float wait_BeforeRotate = 0.6f;        //卵モデル取り出しから回転までの待ち時間
public float wait_AfterRotate = 0.2f;         //回転から１個目の卵モデルが出るまで
public float wait_DebugSSTrue = 2f;           //デバッグサスペンドモードで次の卵に移るまで
/// <summary>
/// After the last card in normal play, EndGatcha is sent once this many seconds pass, unless a
/// touch ends the sequence earlier through cancelWait.
/// </summary>
public float wait_DebugSSFalse = 60f;         //デバッグサスペンドモードでなくスキップ無しで次の卵に移るまで

/// <summary>
/// Delay between stars in starCopy. It is used only when shortcut is true; otherwise all stars
/// appear in the same frame.
/// </summary>
public float wait_Shortcut = 0.1f;            //星削りのスピードを替えるやつ。再生中にボタンを押すと早くなって楽しい
public float wait_shadowniko = 0.43f;         //にこたまの足元の影が大きくなるのと合わせる
public float wait_DragonJumpNiko = 0.1f;      //にこたまにドラゴンじゃんぷ
public float wait_BeforeFlyNiko = 0.2f;       //飛び立つ前のにこたまうるうる
public float wait_AfterFlyNiko = 1f;          //表示の後にこたまが飛び上がるまで
public float wait_Thunder2Niko = 0.1f;        //飛び上がる前のバリバリのエフェクト
public float wait_ThunderNiko = 2f;           //にこたまが飛び上がって表示される時間
public float wait_AfterThunderNiko = 1f;      //表示が終わり始めてから卵が割れ始めるまで

public float wait_ShortCutNormal = 0.1f;      //ショートカット中普通の卵の表示待ち時間
public float wait_AfterShortCutNormal = 1f;   //ショートカット中解放の待ち時間

public float wait_Hakai = 0.058f;             //破壊を始める時間
public float wait_AfterHakaiNiko = 1f;        //にこたまの時の割れてからテクスチャ交換までの時間
public float wait_AfterHakaiNorm = 1f;        //にこたまじゃない時の割れてからテクスチャ交換までの時間
public float wait_AfterHakai3 = 0.1f;         //普通の卵がひびを入れてから破壊するのを止めるまでの時間//破壊アニメの中で最後にすこし余韻がある

public float wait_TextShow = 0.5f;            //カードBG表示と同時にテキストバルーンが出るまでの時間
public float wait_CardShow = 1.1f;            //バルーンが出てから表示が終わるまで。//カードBGが閉じるまでの余韻
public float wait_CardShowShortCut = 1f;      //ショートカット時のバルーン出現後表示終了までの時間
public float wait_CardShow2 = 0.5f;           //表示終わりから次の卵が出るまで//アニメーション終わってから次の卵が割れ始める間の余韻
public float wait_CardShowShortCut2 = 0.1f;   //ショートカット時の表示終わりから次の卵が出るまで
	
public float wait_FadeInOut = 0.2f;           //白い幕がかかるまで
public float wait_FadeInOut2 = 0.4f;          //白い幕がなくなるまで
public float wait_FadeInOutShortcut2 = 0.1f;   //ショートカット時の白い幕がなくなるまで
/// <summary>
/// Scales each fade step to sec * this / step. For example, fadeInOut(effectWhite, 4, 0.2, true)
/// waits 0.2*0.6/4 = 0.03 s per step, 0.12 s in all.
/// </summary>
public float wait_FadeInOutStep = 0.6f;       //フェードにかける一段階あたりの時間の調整

	
	int chosenStreak = 0;
	/// <summary>
	/// Holds the current egg's doubleEgg value, which checkEgg and animateFour read to pick the
	/// nikotama or normal path.
	/// </summary>
	int doubleEggNo = 0; //演出対象を通常、にこたま、三つ目※のいずれかに確定しておく
	GameObject tapShow;      //タップインジケーター
	/// <summary>
	/// Counts the cards that have been closed out; animateFour leaves the last card on screen when
	/// this reaches eggNumber-1.
	/// </summary>
	int cardShowNo = 0;          //何枚目のカードか管理。デバッグか
	int curEgg = 1;								//何個目の卵かカウントする
	/// <summary>
	/// Set by toTsubo once the camera reaches the pot. Update clears it on the first touch, so
	/// tsuboAnimation starts only once.
	/// </summary>
	bool resumePlay = false;							//アニメを再開していいかのフラグ
	/// <summary>
	/// Star count of the current egg. It selects the drop sound, the cardBG particle and the number
	/// of stars starCopy makes.
	/// </summary>
	int rareStarNo = 0;									//星がきらきらする時に使う引数
	GameObject groundCrack;										//ドラゴン着地時の良さげエフェクト
	GameObject tsuboObj;
	/// <summary>
	/// Records whether the previous card played without being skipped by a touch; it chooses the
	/// longer waits.
	/// </summary>
	bool shortcut = false;
	/// <summary>
	/// True while animations should play in full. A touch clears it, and the coroutines check it to
	/// skip steps.
	/// </summary>
	bool shortcutPlay = false;
	/// <summary>
	/// Set after the last egg so that any touch in Update ends the gacha.
	/// </summary>
	bool cancelWait = false;
	/// <summary>
	/// Set by modelChange for the rare pot. On the starting touch, Update shows m_pGoTuboRareEX and
	/// hides m_pGoTuboRare.
	/// </summary>
	bool m_bIsTuboRare = false;
	GameObject m_pGoTuboRare;
	GameObject m_pGoTuboRareEX;
	public Texture texStarRare;
	
	/// <summary>
	/// Static, so the value survives the screen reloads that animateThree requests. When true,
	/// Update forces shortcutPlay off every frame and starts the pot without a touch, and
	/// animateThree captures screenshots while stepping through monster ids.
	/// </summary>
	static	bool	bDebugSS = false;
	static	int		iDebugSSMonsId = 0;
	public GameObject goButtonSkip = null;

	// Use this for initialization
	void Start () {
		// Resets the run state, because the coroutines below depend on these starting values.
		curEgg=1;
		cardShowNo = 0;
		resumePlay = false;
		shortcut=false;
		shortcutPlay = false;
		cancelWait=false;
		
		// Must run before the egg loop and the coroutines, because it sets tsuboObj, which eggJump
		// animates.
		modelChange(isRareGatcha);
		
		for(int i=0;i<eggNumber;i++){
			// Integer division picks the angle step: 10 eggs give 36° apart; 1 egg gives 360*0 =
			// 0.
			float eggAngle=360/eggNumber*i;
			float eggDistance;
			if(eggNumber==1){
				eggDistance=0;
			}else{
				// Ring radius grows with the count: 10 eggs give 10*0.06+0.4 = 1.0. A single egg
				// sits at the centre.
				eggDistance=eggNumber*0.06f+0.4f;
			}
			cloneObject(i,eggAngle,eggDistance,doubleEgg[i]);
		}
		
		// The shared eggObj is hidden only after the clones are made, since Instantiate copies the
		// source's active state.
		eggObj.SetActive(false);
		eggHakaiObj.SetActive(false);
		eggRoot.SetActive(false);
		eggShadow.SetActive(false);
		monsterCard.SetActive(false); 
		nikotamaText.SetActive(false);
		effectWhite.SetActive(false);
		effectWhite2.SetActive(false);
		// GameObject.Find returns only active objects, so these lookups happen before the same
		// objects are deactivated below.
		tapShow=GameObject.Find("DoorAction");
		groundCrack=GameObject.Find("bk_room");
		vName=GameObject.Find("V_MNAME");

		exSpriteFont exsf = vName.GetComponent<exSpriteFont>();
		exsf.fontInfo = exbfMonsterName;
		monsterName = vName.GetComponent<GameStringsFont>();
		// monsterName is cleared only when the component exists on V_MNAME.
		if (monsterName != null)
		{
			monsterName.text = string.Empty;
		}

		vName.SetActive(false);
		
		groundCrack.SetActive(false);
		tapShow.SetActive(false);
		textObj.SetActive(false); 
		gachaParticle1.SetActive(false);
		gachaParticle2.SetActive(false);
		gachaParticle3.SetActive(false);
		gachaParticle4.SetActive(false);
		gachaParticle5.SetActive(false);
		gachaParticle6.SetActive(false);
		bgRock.SetActive(false);
		
		StartCoroutine (toTsubo());
	}
	
	// Update is called once per frame
	void Update () {

		// Forcing shortcutPlay off makes every egg skip its long animation steps during screenshot
		// runs.
		if(bDebugSS){
			shortcutPlay = false;
		}
		// SendMessage goes to the grandparent transform's object, which is expected to handle
		// EndGatcha.
		if(cancelWait && GUIManager.someOneTouch){
			base.transform.parent.parent.gameObject.SendMessage("EndGatcha");
		}
		// A touch during playback clears shortcutPlay; the coroutines then skip their remaining
		// animation steps.
		if(shortcutPlay && GUIManager.someOneTouch){
			shortcutPlay = false;
		}
		if(resumePlay){
			if(GUIManager.someOneTouch||bDebugSS){
				// The references were taken in modelChange before tuboRareEX was deactivated,
				// because Find cannot locate inactive objects.
				if( m_bIsTuboRare ){
					if( m_pGoTuboRareEX != null ){
						m_pGoTuboRareEX.SetActive( true );
					}
					if( m_pGoTuboRare != null ){
						m_pGoTuboRare.SetActive( false );
					}
				}
				
				StartCoroutine (tsuboAnimation());
				resumePlay = false;
			}
		}
		// Debug用 全スキップボタン表示／非表示
		if( goButtonSkip != null ){
			// The skip button shows only for more than two eggs, the same threshold btn_SkipAll
			// checks.
			if( eggNumber <= 2 ){
				goButtonSkip.SetActive( false );
			}else{
				goButtonSkip.SetActive( true );
			}
		}
	}
	
	/// <summary>
	/// Hides the unused gatcha and pot models and selects the pot joint that eggJump animates:
	/// joint3EX for the rare pot, joint1 for the normal one. tuboRareEX is hidden in both branches.
	/// </summary>
	void modelChange( bool isRare ){
		if(isRare){
			GameObject.Find("gatya_normal").SetActive(false);
			GameObject.Find("tubo").SetActive(false);
			tsuboObj=GameObject.Find("joint3EX");
			m_bIsTuboRare = true;
			// These must be found before tuboRareEX is deactivated just below, or Find would
			// return null.
			m_pGoTuboRareEX = GameObject.Find("tuboRareEX");
			m_pGoTuboRare = GameObject.Find("tuboRare");


			// 常設ガチャSSRの時は通常壺にしたい
			GameObject.Find("tuboRareEX").SetActive(false);
		}else{
			GameObject.Find("gatya_rare").SetActive(false);
			GameObject.Find("tuboRare").SetActive(false);
			tsuboObj=GameObject.Find("joint1");
			// 常設ガチャには常設ガチャSSR壺フラグが無いため、ここでSSR壺を閉じる
			GameObject.Find("tuboRareEX").SetActive(false);
			m_bIsTuboRare = false;
			m_pGoTuboRareEX = null;
			m_pGoTuboRare = null;
		}
	}
	
	/// <summary>
	/// Waits, pans the camera to the pot, and then arms resumePlay and the tap indicator. The glow
	/// particle is moved to match the pot model chosen by modelChange.
	/// </summary>
	IEnumerator toTsubo(){
		yield return new WaitForSeconds(wait_BeforeCamera);
		CameraObj.animation.Play("camera_gatcha_toTsubo");
		yield return new WaitForSeconds(wait_AfterCamera);
		resumePlay=true;
		tapShow.SetActive(true);
		if(isRareGatcha){
			particleGlow.transform.position=new Vector3(0f,0.36f,0.45f);
		}else{
			particleGlow.transform.position=new Vector3(0f,0.53f,0.6f);
		}
		particleGlow.particleSystem.Play();
	}
	
	/// <summary>
	/// Launches one egg per result from the pot, one at a time. Then it starts animateThree without
	/// waiting for anything else.
	/// </summary>
	IEnumerator tsuboAnimation(){
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_GACHA_ANIME1);
		shortcutPlay = true;
		tapShow.SetActive(false);
		particleGlow.particleSystem.Stop();
		particleTouch.particleSystem.Play();
		if(shortcutPlay){
			yield return new WaitForSeconds(wait_TsuboAnime);
			// A touch that clears shortcutPlay stops launching further eggs and jumps straight to
			// the ring.
			for(int i=0;i<eggNumber;i++){
				if(shortcutPlay==false){
					break;
				}
				// A doubleEgg value of 1 triples eggObj's scale and uses the large pot clip; the
				// rare and normal branches differ only in the clip name.
				if(doubleEgg[i]==1){//にこたま演出だったらみているのは第一タマOnly
					eggObj.transform.localScale=new Vector3(3f,3f,3f);
					if(isRareGatcha==true){
						eggJump("tubo_large_rare",i,1);
						
						yield return new WaitForSeconds(wait_BeforeTsuboNiko);
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_GACHA_ANIME3);
						yield return new WaitForSeconds(wait_AfterTsuboNiko);
					}else{
						eggJump("tubo_large",i,1);
						yield return new WaitForSeconds(wait_BeforeTsuboNiko);
						GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_GACHA_ANIME3);
						yield return new WaitForSeconds(wait_AfterTsuboNiko);
					}
					eggObj.SetActive(true);
					eggObjRoot.animation.Play("egg_jump2");
				}else{//にこたま演出じゃない時飛び出るのは第1タマ、消えてるのは第2タマ
					eggObj.transform.localScale=new Vector3(1f,1f,1f);
					if(doubleEgg[i]!=1){
						eggJump("tubo_b2",i,doubleEgg[i]);
					}
					yield return new WaitForSeconds(wait_BeforeTsuboNorm);
					
					GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_GACHA_ANIME2);
					eggObj.SetActive(true);
					eggObjRoot.animation.Play("egg_jump2");
					
				}
				particleTsubo.particleSystem.Play();
				
				yield return new WaitForSeconds(wait_AfterTsubo1);
				}							
			yield return new WaitForSeconds(wait_AfterTsubo2);
			
		}
		// Undoes the tripled scale from a doubleEgg value of 1 before eggObj is reused in
		// animateThree.
		eggObj.transform.localScale=new Vector3(1f,1f,1f);
		//卵が出たらカメラが戻る
		StartCoroutine (animateThree());
	}
	

	/// <summary>
	/// Shows the ring of clones falling and rotating. Then, for each egg in order, it swaps that
	/// clone for eggObj, loads its textures, name and sprite offset, and waits for checkEgg to
	/// finish before moving on.
	/// </summary>
	IEnumerator animateThree(){
		CameraObj.animation.Play("camera_gatcha_back");
		eggObj.SetActive(false);
		eggRoot.animation.Play("eggCollFall");
		eggRoot.SetActive(true);
		bgRock.SetActive(true);
		
		yield return new WaitForSeconds(wait_BeforeRotate);

		eggRoot.animation.Play("eggCollRotate");
		
		yield return new WaitForSeconds(wait_AfterRotate);
		//初期化
			
		for(int ccc=0;ccc<eggNumber;ccc++){
			cloneEgg[ccc].SetActive(false);
			eggObj.SetActive(true);
			doubleEggNo=doubleEgg[ccc];
			particleBurstSmall.particleSystem.Play();
			//第二の壺の時描画が微妙に違う
			if(doubleEggNo==1){ //☆大から出る奴に置き換える演出は、変なのはこっち
				// Example: with starRare 4, doubleEgg 1 gives EggTex[14], doubleEgg 3 gives
				// EggTex[24], and any other value gives EggTex[4].
				eggObj.renderer.material.mainTexture=EggTex[starRare[ccc]+10];
				eggObj.transform.Find("Wing").SetActive( true );
			}else if( doubleEggNo == 3 ){ // 常設限定スカウトの場合
				eggObj.renderer.material.mainTexture=EggTex[starRare[ccc]+20];
				eggObj.transform.Find("Wing").SetActive( false );
			}else{
				eggObj.renderer.material.mainTexture=EggTex[starRare[ccc]];
				eggObj.transform.Find("Wing").SetActive( false );
			}
			
			particleBurstSmall.particleSystem.startColor=new Color(1,1,1,1);
			particleBurstSmall.particleSystem.Play();
			monsterCard.renderer.material.mainTexture=monsterMaterial[monsterGetNo[ccc]];

			// If no parameters are found, the name text keeps the previous egg's value.
			MonsterParameter mp = MonsterManager.GetMonsterParamByMID( monsterIds[ ccc ] );
			if( monsterName != null && mp != null )
			{
				monsterName.text = mp.name;
			}
			if (doubleEggNo == 1)
			{
				monsterName.text = string.Empty;
			}

			// Offset and scale come from master data for the GACHA_ANIM screen type, so each
			// monster's illustration sits correctly on the card.
			exSprite pSprite = monsterCard.GetComponent<exSprite>();
			if( pSprite != null )
			{
				monsterScaleMasterData.TYPE		eType = monsterScaleMasterData.TYPE.GACHA_ANIM;
				int								sMonId = monsterIds[ ccc ];

				Debug.Log("--[ILLUSTRATION OFFSET] IMPLEMENTED!!! --> " + sMonId.ToString());


				if ( pSprite != null )
				{
					float			sOffX = 0.0f;
					float			sOffY = 0.0f;
					float			fScale = 1.0f;
					masterDataManager.Instance.GetMonsterScaleForScreen(sMonId, eType, out sOffX, out sOffY, out fScale);
					Vector2			vAdd;

					vAdd.x = sOffX;
					vAdd.y = sOffY;
					pSprite.offset = vAdd;
					Vector2		vNewScale = new Vector2(fScale, fScale);

					pSprite.scale = vNewScale;
				}
			}

			// The text material is chosen by star count, the same index used for the egg texture.
			textObj.renderer.material=textMaterial[starRare[ccc]]; 
			if(doubleEggNo==1){
				// Setting the texture on a shared material changes it for every renderer that uses
				// that material.
				GameObject.Find("EggHakaiMatRef").renderer.sharedMaterial.mainTexture=EggTex[starRare[ccc]+10]; 
			}else if( doubleEggNo == 3 ){
				GameObject.Find("EggHakaiMatRef").renderer.sharedMaterial.mainTexture=EggTex[starRare[ccc]+20]; // 常設限定スカウトの場合
			}else{
				GameObject.Find("EggHakaiMatRef").renderer.sharedMaterial.mainTexture=EggTex[starRare[ccc]]; 
			}
			rareStarNo=starRare[ccc];	
			chosenStreak=monsterRare[ccc];
			// Waiting on checkEgg keeps the eggs strictly one after another.
			yield return StartCoroutine(checkEgg ());
			
			
		}	  
		// Screenshot run: for each id above 0, it captures a screenshot a short delay after the
		// card appears. It then moves to the next id and reloads with a single egg for that id, or
		// ends once the id passes the limit.
		if(bDebugSS){
			if(iDebugSSMonsId>0){
				yield return new WaitForSeconds(wait_DebugSSTrue); //モンスターが出てきてから2秒後にスクショを撮ります
				Application.CaptureScreenshot("screenshot"+iDebugSSMonsId+".png");
			}
			iDebugSSMonsId++;
			if( iDebugSSMonsId > 659 )
			{
				base.transform.parent.parent.gameObject.SendMessage("EndGatcha");
				
			}else{
				//次のSSキャプチャを行うためにあやかり。
				List<int> mids = new List<int>();
				List<int> mrares = new List<int>();
				List<int> mrareDoubles = new List<int>();
				List<Vector2> moffsets = new List<Vector2>();
				mids.Add( iDebugSSMonsId );
				mrares.Add( MonsterManager.GetMonsterParamByMID( iDebugSSMonsId ).rarity );
				mrareDoubles.Add( 0 ); // デフォルト
				Vector2	mpos = new Vector2(masterDataManager.Instance.getMonsterMasterData(iDebugSSMonsId).FocusPointX,masterDataManager.Instance.getMonsterMasterData(iDebugSSMonsId).FocusPointY); // モンスターのポジションをmasterDataManagerから取得
				moffsets.Add( mpos );
				GUIScreenAnimation.monsterIDs = mids;
				GUIScreenAnimation.monsterRares = mrares;
				GUIScreenAnimation.rareDouble = mrareDoubles;
				GUIScreenAnimation.monsterOffsets = moffsets;
				// Alternating between the two screen names makes the requested screen differ from
				// the current one, so the animation restarts.
				if( GUIMain.GetGUIScreenName() == "UIGatchaAnimation" )GUIMain.ReqScreen ("UIGatchaRareAnimation",true);
				else GUIMain.ReqScreen ("UIGatchaAnimation",true);
				
			}
			
		}else{
			// From here on, a touch ends the gacha through Update; otherwise EndGatcha is sent
			// after wait_DebugSSFalse.
			cancelWait=true;
			yield return new WaitForSeconds(wait_DebugSSFalse);
			base.transform.parent.parent.gameObject.SendMessage("EndGatcha");
		}
	}
	
	public void LateUpdate(){
	}
	
	/// <summary>
	/// Builds a row of copyNumber stars under a new tempRoot. Example: 3 stars give startPosition =
	/// 10 and x positions 10, 0 and -10, centred on zero. A count of 0 makes no stars.
	/// </summary>
	IEnumerator starCopy(int copyNumber){
		GameObject tempRoot=new GameObject();
		tempRoot.name="tempRoot";
		tempRoot.transform.parent=GameObject.Find("rareStarRoot").transform;
		tempRoot.transform.localScale=new Vector3(1,1,1);
		tempRoot.transform.localEulerAngles=new Vector3(0,0,0);
		tempRoot.transform.localPosition=new Vector3(0,0,0);
		int startPosition=(copyNumber-1)*5;
		
		for(int i=0;i<copyNumber;i++){
			GameObject tempObj=Instantiate(starRareObj) as GameObject;
			// Find returns an active object named tempRoot. animateFour destroys the row before
			// the next card, so normally only one exists at a time.
			tempObj.transform.parent=GameObject.Find("tempRoot").transform;
			tempObj.transform.localScale=new Vector3(5,5,5);
			tempObj.transform.localEulerAngles=new  Vector3(90,180,0);
			tempObj.transform.localPosition=new Vector3(startPosition- 10*i,0,0);
			if( texStarRare != null ){
				tempObj.renderer.sharedMaterial.mainTexture=texStarRare;
			}
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_GACHA_STAR);
			// When the previous card was skipped, all stars appear in the same frame; otherwise
			// they are spaced by wait_Shortcut.
			if(shortcut){
				yield return new WaitForSeconds(wait_Shortcut);
			}
		}
	}
	
	
	/// <summary>
	/// Runs the pre-break animation for the current egg. The long nikotama path, with shadow,
	/// dragon jump, wings, fly-up and thunder, runs for a doubleEgg value of 1; other eggs get a
	/// short forward motion. Both paths play only while shortcutPlay is true.
	/// </summary>
	IEnumerator checkEgg(){
		eggObj.SetActive(true);
		//にこたまならバリバリが出る、雷のエフェクト飛ばす
		if(doubleEggNo==1){
			if(shortcutPlay){
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_GACHA_ANIME6);
				
				eggObjRoot.animation.Play("nicotama_egg");
				eggShadow.animation.Play("eggShadow_nico");
				yield return new WaitForSeconds(wait_shadowniko);
				CameraObj.animation.Play("camera_shake");
				GameObject.Find("Dragon").animation.Play("dragon_normal_jump");
				groundCrack.SetActive(true);
				yield return new WaitForSeconds(wait_DragonJumpNiko);
				eggObj.transform.Find("Wing").animation.Play("eggWing");
				yield return new WaitForSeconds(wait_BeforeFlyNiko);
				eggObjRoot.animation.Play("egg_flyUp");
				yield return new WaitForSeconds(wait_AfterFlyNiko);
				//ここで雨雲を開かせる。待つ
				particleThunder2.SetActive(true);
				particleThunder2.particleSystem.Play();
				yield return new WaitForSeconds(wait_Thunder2Niko);
				particleThunder2.particleSystem.Clear();
				particleThunder2.SetActive(false);
				particleThunder.SetActive(true);
				yield return new WaitForSeconds(wait_ThunderNiko);
				particleThunder.SetActive(false);//消して
				yield return new WaitForSeconds(wait_AfterThunderNiko);
			}
		}else{//にこたまでなければ普通に開かせる破壊の規定幅藻薄くする。かも
			if(shortcutPlay){
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_GACHA_ANIME5);
				
				eggObjRoot.animation.Play("egg_forward");
				eggShadow.animation.Play("eggShadow_normal");
				yield return new WaitForSeconds(wait_ShortCutNormal);
				// Checking again after the first wait lets a touch during it skip the second wait.
				if(shortcutPlay){
					yield return new WaitForSeconds(wait_AfterShortCutNormal);
				}
			}
		}
		yield return StartCoroutine(animateFour());
		
	}
	
	
	/// <summary>
	/// Breaks the egg and then shows the card, effects and stars. For every card except the last,
	/// it fades to white, clears the card objects and fades back.
	/// </summary>
	IEnumerator animateFour(){
		
		eggObj.SetActive(false);
		// The break animation plays only if no touch has cleared shortcutPlay.
		if(shortcutPlay){
			eggHakaiObj.SetActive(true);
			if(doubleEggNo==1){
				eggHakaiObj.transform.Find("Wing").SetActive(true);
			}else{
				eggHakaiObj.transform.Find("Wing").SetActive(false);				
			}
			eggHakaiObj.animation.Play("EggHakai2");
			eggBreakRoot.animation.Play("egg_break_bulge");
			yield return new WaitForSeconds(wait_Hakai);
			//ひび割れを出して
			eggCrackObject.SetActive(true);
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_GACHA_ANIME4);
			if(doubleEggNo==1){
				yield return new WaitForSeconds(wait_AfterHakaiNiko);
			}else{
				yield return new WaitForSeconds(wait_AfterHakaiNorm);
			}
			eggCrackObject.SetActive(false);
			eggHakaiObj.animation.Play("EggHakai3");
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_GACHA_ANIME7);
			yield return new WaitForSeconds(wait_AfterHakai3);
			eggHakaiObj.SetActive(false); 
		}
		
		//ここでツボエフェクト出して、
		shortcut=shortcutPlay;
		shortcutPlay = true;
		// Dims the pot, dragon and gatcha models to a 0.3 grey so the card stands out.
		if(isRareGatcha){
			if(gatyaRare != null)
			{
				gatyaRare.renderer.material.color = new Color(0.3f,0.3f,0.3f,1.0f);
			}
			if( tsuboRareEX != null )
			{
				tsuboRareEX.renderer.material.color = new Color(0.3f,0.3f,0.3f,1.0f);
			}
			if(drgRRare != null)
			{
				drgRRare.renderer.material.color= new Color(0.3f,0.3f,0.3f,1.0f);
			}
			if(drgLRare != null)
			{
				drgLRare.renderer.material.color= new Color(0.3f,0.3f,0.3f,1.0f);
			}
			if(tsuboRare != null)
			{
				tsuboRare.renderer.material.color= new Color(0.3f,0.3f,0.3f,1.0f);
			}
		}else{
			if(gatyaNormal != null)
			{
				gatyaNormal.renderer.material.color= new Color(0.3f,0.3f,0.3f,1.0f);
			}
			if(drgRNormal != null)
			{
				drgRNormal.renderer.material.color= new Color(0.3f,0.3f,0.3f,1.0f);
			}
			if(drgLNormal != null)
			{
				drgLNormal.renderer.material.color= new Color(0.3f,0.3f,0.3f,1.0f);
			}
			if(tsuboNormal != null)
			{
				tsuboNormal.renderer.material.color= new Color(0.3f,0.3f,0.3f,1.0f);
			}
		}
		particleBurst.particleSystem.Play();
		groundCrack.SetActive(false);
		monsterCard.SetActive(true);
		monsterRoot.animation.Play("card_pulse_gatcha");
		//キャラ背景を変えるよ
		cardBG(rareStarNo);
		effectText.SetActive(true);
		effectText.animation.Play("gatcha_text_show");
		if(doubleEggNo==1){
			nikotamaText.SetActive(true);
			nikotamaText.animation.Play("gatcha_nikotama_show");
		}
		
		vName.SetActive(true);
		
		if(shortcut){
			yield return new WaitForSeconds(wait_TextShow);
		}
//星を出すのを速く！

		if( rareStarNo <= 2 ){
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_GACHA_DROP1 , false , false, GameSoundManager.TYPE_AISAC.UI_GACHA );
		}else if( rareStarNo > 2 && rareStarNo <= 4 ){
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_GACHA_DROP2 , false , false, GameSoundManager.TYPE_AISAC.UI_GACHA );
		}else if( rareStarNo > 4 && rareStarNo <= 6 ){
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_GACHA_DROP3 , false , false, GameSoundManager.TYPE_AISAC.UI_GACHA );
		}else if( rareStarNo > 6 && rareStarNo <= 8 ){
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_GACHA_DROP4 , false , false, GameSoundManager.TYPE_AISAC.UI_GACHA );
		}else if( rareStarNo > 8 ){
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_GACHA_DROP5 , false , false, GameSoundManager.TYPE_AISAC.UI_GACHA );
		}
		yield return StartCoroutine (starCopy(rareStarNo));
		
		// The last card is not closed: with 10 eggs, cards 0 to 8 fade out and the tenth stays
		// until EndGatcha.
		if(cardShowNo<eggNumber-1){
			
			if(shortcut){
				yield return new WaitForSeconds(wait_CardShow);
			}else{
				yield return new WaitForSeconds(wait_CardShowShortCut);
			}
			if(shortcut){
				yield return new WaitForSeconds(wait_CardShow2);
			}else{
				yield return new WaitForSeconds(wait_CardShowShortCut2);
			}
				effectWhite.SetActive(true);
				// Four steps of 0.2*0.6/4 = 0.03 s make the white fully opaque in 0.12 s, before
				// wait_FadeInOut ends, so the card objects are hidden underneath it.
				StartCoroutine (fadeInOut(effectWhite, 4f,0.2f, true));
				yield return new WaitForSeconds(wait_FadeInOut);
			textObj.SetActive(false);
			monsterCard.SetActive(false);
			gachaParticle1.SetActive(false);
			gachaParticle2.SetActive(false);
			gachaParticle3.SetActive(false);
			gachaParticle4.SetActive(false);
			gachaParticle5.SetActive(false);
			gachaParticle6.SetActive(false);
			nikotamaText.SetActive(false);
			effectText.SetActive(false);
			vName.SetActive(false);
			// Removes this card's star row so the next starCopy starts a new one.
			Destroy(GameObject.Find("tempRoot"));
			if(shortcut){
				// Six steps of 0.4*0.6/6 = 0.04 s take 0.24 s, within the 0.4 s wait. The shorter
				// case below uses 0.01 s steps, 0.06 s in all.
				StartCoroutine (fadeInOut(effectWhite, 6f,0.4f, false));
				yield return new WaitForSeconds(wait_FadeInOut2);
			}else{
				StartCoroutine (fadeInOut(effectWhite, 6f,0.1f, false));
				yield return new WaitForSeconds(wait_FadeInOutShortcut2);
			}
			effectWhite.SetActive(false);

			cardShowNo++;
		}
	}
	
	/// <summary>
	/// Star counts 1 to 5 each show their own particle, and counts 6 to 10 all use gachaParticle6.
	/// Any other value shows none. animateFour hides all six before the next card.
	/// </summary>
	void cardBG(int rareNo){
		switch(rareNo){
		case 1:
			gachaParticle1.SetActive(true);
			break;
		case 2:
			gachaParticle2.SetActive(true);
			break;
		case 3:
			gachaParticle3.SetActive(true);
			break;
		case 4:
			gachaParticle4.SetActive(true);
			break;
		case 5:
			gachaParticle5.SetActive(true);
			break;
		case 6:
			gachaParticle6.SetActive(true);
			break;
		case 7:
			gachaParticle6.SetActive(true);
			break;
		case 8:
			gachaParticle6.SetActive(true);
			break;
		case 9:
			gachaParticle6.SetActive(true);
			break;
		case 10:
			gachaParticle6.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// Applies the same doubleEgg texture rule as animateThree to eggObj. Rewind restarts the pot
	/// clip from its beginning even if the previous launch is still playing.
	/// </summary>
	void eggJump(string tuboAnim,int materialNum,int nicotama){
		if(nicotama==1){
			eggObj.renderer.material.mainTexture=EggTex[starRare[materialNum]+10];
			eggObj.transform.Find("Wing").SetActive( true );
		}else if( nicotama == 3 ){ // 常設限定スカウトの場合
			eggObj.renderer.material.mainTexture=EggTex[starRare[materialNum]+20];
			eggObj.transform.Find("Wing").SetActive( false );
		}else{
			eggObj.renderer.material.mainTexture=EggTex[starRare[materialNum]];
			eggObj.transform.Find("Wing").SetActive( false );
		}	
		tsuboObj.animation.Rewind(tuboAnim);
		tsuboObj.animation.Play(tuboAnim);	
	}
	
	
	// 複製するIDと、作成する角度、にこたまか否かを引数に取り、複製オブジェクトを生成します
	// 先に準備しておくことで、壺から卵が出てくるアニメーションを作る全体の枠を作成しておき
	// 後からタイプを指定して演出のバリエーションを作る仕様としています
	void cloneObject(int cloneNum,float angleEgg,float disEgg,int nicotama){
		// Each clone gets its own copy of eggRotateRoot. It is placed disEgg along local x, and
		// its root is then turned by angleEgg about y, which spreads the eggs around a circle.
		eggArrayRoot[cloneNum]=Instantiate(eggRotateRoot) as GameObject;
		eggArrayRoot[cloneNum].transform.parent=eggRoot.transform;
		cloneEgg[cloneNum]=Instantiate(eggObj) as GameObject;
		if(nicotama==1){
			cloneEgg[cloneNum].renderer.material.mainTexture=EggTex[starRare[cloneNum]+10];
		}else{
			if( nicotama == 3 ){ // 常設限定スカウトの場合
				cloneEgg[cloneNum].renderer.material.mainTexture=EggTex[starRare[cloneNum]+20];
			}else{
				cloneEgg[cloneNum].renderer.material.mainTexture=EggTex[starRare[cloneNum]];
			}
			cloneEgg[cloneNum].transform.Find("Wing").SetActive( false );
		}	
		cloneEgg[cloneNum].transform.parent=eggArrayRoot[cloneNum].transform;
		if(doubleEgg[cloneNum]==1){
			// Eggs with a doubleEgg value of 1 are made 1.6 times the size of normal ones on the
			// ring.
			cloneEgg[cloneNum].transform.localScale=new Vector3(160f,160f,160f);
		}else{
			cloneEgg[cloneNum].transform.localScale=new Vector3(100f,100f,100f);
		}
		cloneEgg[cloneNum].transform.localPosition=new Vector3(disEgg,0f,0f);
		eggArrayRoot[cloneNum].transform.eulerAngles=new Vector3(0f,angleEgg,0f);
	}
	

	/// <summary>
	/// Sets alpha i/step for i = 1..step, or 1 - i/step when fading out. Example: step 4 fading in
	/// gives 0.25, 0.5, 0.75 and 1.0; fading out always ends at 0.
	/// </summary>
	private IEnumerator fadeInOut(GameObject obj,float step,float sec,bool fadeIn){ 
		for(int i=1;i<step+1;i++){
			float alphaValue;
			if(fadeIn){
				alphaValue=i/step;
			}else{
				alphaValue=1-i/step;
			}	
			Util.SetA(obj.renderer.material,alphaValue);
			yield return new WaitForSeconds(sec*wait_FadeInOutStep/step);
		}
	}

	/// <summary>
	/// Ends the gacha only for more than two eggs, the same rule Update uses to show the button.
	/// </summary>
	public void btn_SkipAll(){
		if( eggNumber <= 2 ){
			Debug.Log("GACHA x 1 !!! : DON'T SKIP");
		} else {
			Debug.Log("GACHA x 10 !!! : SKIP!");
			base.transform.parent.parent.gameObject.SendMessage("EndGatcha");
		}
	}
}
