/*
 * Plays a sequence in which up to five sozai cards appear with their own animations, each gets a
 * hidden clone of EffectImg, and the cards are taken one by one into a central effect that grows
 * with each. A white flash then fades out over the monster card and a caption texture. Stages are
 * chained coroutines, each starting the next as its last step, and the last stage calls EndKyouka
 * on the grandparent object.
 */
using UnityEngine;
using System.Collections;

public class CSAnimation_Kyouka : MonoBehaviour{


	public GameObject monsterRootCard;
	public GameObject[] sozaiCardRoot = new GameObject[5];
	public GameObject[] sozaiMonster = new GameObject[5];
	/// <summary>
	/// Every loop runs sozaiCardNumber times, so it must not exceed 5, the length of the arrays and
	/// of the animation-name lists; Start hides all five roots regardless.
	/// </summary>
	public int sozaiCardNumber = 5;
	public GameObject CameraObj;
	bool playBoolean;
	
	public GameObject EffectImgRoot,EffectImg,EffectImgStreak,textObject;
	public int textEffect;
	public GameObject[] cloneEffect = new GameObject[5];
	public GameObject[] cloneParticleBurst = new GameObject[5];
	public Texture[] textMaterial = new Texture[3];
	
	public GameObject planeWhite,particleBurst,particleBurstSmall;
	// Use this for initialization
	void Start () {
		playBoolean = true;
		
		for(int a=0;a<5;a++) {
			hideShowObject(sozaiCardRoot[a],false);
		}
		hideShowObject(EffectImg,false);
		hideShowObject(EffectImgStreak,false);
		
		hideShowObject(planeWhite,false);
		
		StartCoroutine(PlayAnimation());
	}
	
	IEnumerator PlayAnimation() {
		playBoolean = false;
		CameraObj.animation.Play("camera_shinka");
		
		yield return new WaitForSeconds(2.4f);
		StartCoroutine(animateOne());
	}
	
	IEnumerator animateOne() {
		string[] aniName = new string[]{"sozai_01","sozai_02","sozai_03","sozai_04","sozai_05"};
		for(int n=0;n<sozaiCardNumber;n++) {
			hideShowObject(sozaiCardRoot[n],true);
			playAnimation(sozaiCardRoot[n],aniName[n]);
			
			// Each card gets a hidden effect clone and a small burst emitter under its root,
			// stored at the same index so animateTwo can reveal them per card.
			cloneObject(n,EffectImg);
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(animateTwo());
	}
	
	IEnumerator animateTwo() {
		hideShowObject(monsterRootCard,false);
		hideShowObject(EffectImg,true);
		particleBurst.particleSystem.Play();
		playAnimation(EffectImg,"effectCol_enlarge");
		
		yield return new WaitForSeconds(1f);
		string[] aniName = new string[]{"effectCol_01","effectCol_02","effectCol_03","effectCol_04","effectCol_05"};
		for(int n=0;n<sozaiCardNumber;n++) {
			hideShowObject(sozaiMonster[n],false);
			hideShowObject(cloneEffect[n],true);
			playAnimation(cloneEffect[n],"effectCol_enlarge");
			cloneParticleBurst[n].particleSystem.Play();
			yield return new WaitForSeconds(0.1f);
			cloneParticleBurst[n].particleSystem.Clear();
		}
		
		yield return new WaitForSeconds(0.36f);
		for(int n=0;n<sozaiCardNumber;n++) {
			playAnimation(sozaiCardRoot[n],aniName[n]);
			yield return new WaitForSeconds(0.25f);
			particleBurst.particleSystem.Play();
			playAnimation(EffectImg,"effectCol_pulse");
			Vector3 tmp = EffectImgRoot.transform.localScale;
			// The central effect grows by 0.1 on each axis per card taken in, so with five cards a
			// root scale of 1 ends at 1.5.
			EffectImgRoot.transform.localScale = new Vector3(tmp.x+0.1f,tmp.y+0.1f,tmp.z+0.1f);
			hideShowObject(sozaiCardRoot[n],false);
		}
		playAnimation(EffectImg,"effecCol_white");
		
		yield return new WaitForSeconds(1.6f);
		StartCoroutine(animateThree());
	}
	
	IEnumerator animateThree() {
		hideShowObject(planeWhite,true);
		// Fade-out over 10 steps of 0.5 × 0.6 / 10 = 0.03 s: alpha goes 0.9, 0.8 … 0, done after
		// 0.3 s, with the monster card revealed underneath.
		StartCoroutine(fadeInOut(planeWhite,10f,0.5f,false));
		
		displayText();
		hideShowObject(EffectImg,false);
		hideShowObject(EffectImgStreak,true);
		hideShowObject(monsterRootCard,true);
		playAnimation(monsterRootCard,"card_pulse");
		
		yield return new WaitForSeconds(2f);
		transform.parent.parent.gameObject.SendMessage("EndKyouka");
	}
	
	void hideShowObject(GameObject obj,bool show) {
		obj.active = show;
	}
	
	void playAnimation(GameObject obj, string nameAni) {
		obj.animation.Play(nameAni);
	}
	
	void cloneObject(int cloneNum,GameObject obj) {
		// Setting the parent after the scale keeps the clone's world transform, so the clone stays
		// half size in world space and is then moved onto the card root.
		cloneEffect[cloneNum] = Instantiate(obj) as GameObject;
		cloneEffect[cloneNum].transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		cloneEffect[cloneNum].transform.parent = sozaiCardRoot[cloneNum].transform;
		cloneEffect[cloneNum].transform.position = sozaiCardRoot[cloneNum].transform.position;
		hideShowObject(cloneEffect[cloneNum],false);
		
		cloneParticleBurst[cloneNum] = Instantiate(particleBurstSmall) as GameObject;
		cloneParticleBurst[cloneNum].transform.parent = sozaiCardRoot[cloneNum].transform;
		cloneParticleBurst[cloneNum].transform.position = sozaiCardRoot[cloneNum].transform.position;
	}
	
	void displayText() {
		// textEffect indexes textMaterial, so it must stay inside that array, 0 to 2 at the
		// default length of 3.
		textObject.renderer.material.mainTexture = textMaterial[textEffect];
		playAnimation(textObject,"text_show");
	}
	
	// フラッシュアニメ制御用のコルーチン
	IEnumerator fadeInOut(GameObject obj,float step,float sec,bool fadeIn) {
		for(int n=1;n<(int)step+1;n++) {
			float alphaValue;
			if(fadeIn) {
				alphaValue = n/step;
			}
			else {
				alphaValue = 1f - (n/step);
			}
			
			Util.SetA(obj.renderer.material, alphaValue);
			yield return new WaitForSeconds(sec*0.6f/step);
		}
	}
	
}
