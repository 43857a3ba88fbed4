/*
 * Plays a sequence in which sozai cards appear around a darkened monster card, get glowing clones
 * and bursts, and are taken in one by one while the monster card bulks. A blinking silhouette,
 * white and black overlays and a fade then bring up the change card. Each stage starts the next as
 * its last step. flashShadow and fadeInOut run alongside a stage, and the last stage calls
 * EndShinka on the grandparent object.
 */
using UnityEngine;
using System.Collections;

public class CSAnimation_Shinka : MonoBehaviour{


	public GameObject monsterRootCard,monsterCardObj;
	public GameObject[] sozaiCardRoot = new GameObject[5];
	public GameObject[] sozaiCardObj = new GameObject[5];
	/// <summary>
	/// Every loop runs sozaiCardNumber times, so it must not exceed 5, the length of the arrays and
	/// of the animation-name lists.
	/// </summary>
	public int sozaiCardNumber = 5;
	public GameObject changeRootCard,changeCard; 
	public GameObject CameraObj,EffectImg,EffectImgStreak,EffectWhite,EffectBlack,particleBurst,particleBurstSmall;
	public GameObject[] cloneEffect = new GameObject[5];
	public GameObject[] cloneParticleBurst = new GameObject[5];
	bool playBoolean;
	// Use this for initialization
	void Start () {
		
		playBoolean = true;
		
		for(int a=0;a<5;a++) {
			hideShowObject(sozaiCardRoot[a],false);
		}
		Util.SetA(changeCard.renderer.material, 0.5f);
		hideShowObject(changeRootCard,false);
		hideShowObject(EffectImg,false);
		hideShowObject(EffectImgStreak,false);
		hideShowObject(EffectWhite,false);
		hideShowObject(EffectBlack,false);
		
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
			cloneObject(n,EffectImg);
				
			yield return new WaitForSeconds(0.1f);
		}
		
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(animateTwo());
	}
	
	IEnumerator animateTwo() {
		// The monster card's color becomes 60% black and is not restored here; animateFour hides
		// its root.
		monsterCardObj.renderer.material.color = new Color(0,0,0,0.6f);
		hideShowObject(EffectImg,true);
		playAnimation(monsterRootCard,"card_enlargeEffect");
		particleBurst.particleSystem.Play();
		yield return new WaitForSeconds(1f);
		string[] aniName = new string[]{"effectCol_01","effectCol_02","effectCol_03","effectCol_04","effectCol_05"};
		for(int n=0;n<sozaiCardNumber;n++) {
			sozaiCardObj[n].renderer.material.color = new Color(0f,0f,0f,0.6f);
			hideShowObject(cloneEffect[n],true);
			playAnimation(sozaiCardRoot[n],"sozai_Enlarge");
			cloneParticleBurst[n].particleSystem.Play();
			yield return new WaitForSeconds(0.1f);
		}
		
		yield return new WaitForSeconds(0.36f);
		for(int n=0;n<sozaiCardNumber;n++) {
			playAnimation(sozaiCardRoot[n],aniName[n]);
			yield return new WaitForSeconds(0.25f);
			playAnimation(monsterRootCard,"card_bulk");
			// Each card plays its own effectCol animation, and 0.25 s later the monster card plays
			// card_bulk and that card's clone is hidden; five cards take 1.25 s.
			hideShowObject(cloneEffect[n],false);
			
		}
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(animateThree());
	}
	
	IEnumerator animateThree() {
		// Timeline from here: flashShadow blinks until about 1.2 s; white fades in from 1.0 s over
		// 10 × 0.024 = 0.24 s; at 1.5 s black shows, white fades out over 6 × 0.03 = 0.18 s, and
		// the saved color returns after flashShadow has ended.
		Color Original = changeCard.renderer.material.color;
		changeCard.renderer.material.color = new Color(0f,0f,0f,0f);
		changeRootCard.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		StartCoroutine(flashShadow());
		yield return new WaitForSeconds(1f);
		hideShowObject(EffectWhite,true);
		StartCoroutine(fadeInOut(EffectWhite,10f,0.4f,true));
		yield return new WaitForSeconds(0.5f);
		
		hideShowObject(EffectBlack,true);
		StartCoroutine(fadeInOut(EffectWhite,6f,0.3f,false));
		changeCard.renderer.material.color = Original;
		StartCoroutine(animateFour());
	}
	
	IEnumerator animateFour() {
		hideShowObject(monsterRootCard,false);
		for(int n=0;n<sozaiCardNumber;n++) {
			hideShowObject(sozaiCardRoot[n],false);
		}
		// Alpha is forced to 1, but the fade that follows restarts at 1/6 and climbs every 0.1 s
		// back to 1 at 0.6 s while changePass plays.
		Util.SetA(changeCard.renderer.material, 1f);
		changeRootCard.animation.Play("changePass");
		StartCoroutine(fadeInOut(changeCard,6f,1f,true));
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(animateFive());
	}
	
	IEnumerator animateFive() {
		hideShowObject(EffectBlack,false);
		hideShowObject(EffectImg,false);
		particleBurst.particleSystem.Play();
		playAnimation(changeRootCard,"changeEnlarge");
		yield return new WaitForSeconds(0.12f);
		hideShowObject(EffectImgStreak,true);
		yield return new WaitForSeconds(0.22f);
		playAnimation(changeRootCard,"card_pulse");
		
		yield return new WaitForSeconds(1f);
		
		// Hands control back by calling EndShinka on the object two levels up; this object must
		// have both a parent and a grandparent.
		transform.parent.parent.gameObject.SendMessage("EndShinka");
	}
	
	void hideShowObject(GameObject obj,bool show) {
		obj.active = show;
	}
	
	void playAnimation(GameObject obj, string nameAni) {
		obj.animation.Play(nameAni);
	}
	
	void cloneObject(int cloneNum,GameObject obj) {
		cloneEffect[cloneNum] = Instantiate(obj) as GameObject;
		cloneEffect[cloneNum].transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		cloneEffect[cloneNum].transform.parent = sozaiCardRoot[cloneNum].transform;
		cloneEffect[cloneNum].transform.position = sozaiCardRoot[cloneNum].transform.position;
		// After being placed on the card root, the clone is moved 0.2 lower on its local Z,
		// offsetting it from the card along that axis.
		Util.SetLocalZ(cloneEffect[cloneNum].transform , cloneEffect[cloneNum].transform.localPosition.z - 0.2f);
		hideShowObject(cloneEffect[cloneNum],false);
		
		cloneParticleBurst[cloneNum] = Instantiate(particleBurstSmall) as GameObject;
		cloneParticleBurst[cloneNum].transform.parent = sozaiCardRoot[cloneNum].transform;
		cloneParticleBurst[cloneNum].transform.position = sozaiCardRoot[cloneNum].transform.position;
	}
	
	/// <summary>
	/// Blinks the change root: each show raises the alpha passed to Util.SetA (0.2, 0.4, 0.6, 0.8,
	/// then 1 four times). The visible spans shrink from 0.2 s to 0.03 s, with 0.1 s hidden gaps
	/// between them, and the root is left visible at about 1.2 s.
	/// </summary>
	IEnumerator flashShadow() {
		Util.SetA(changeCard.renderer.material, 0.2f);
		hideShowObject(changeRootCard,true);
		yield return new WaitForSeconds(0.2f);
		
		hideShowObject(changeRootCard,false);
		yield return new WaitForSeconds(0.1f);
		
		Util.SetA(changeCard.renderer.material, 0.4f);
		hideShowObject(changeRootCard,true);
		yield return new WaitForSeconds(0.12f);
		
		hideShowObject(changeRootCard,false);
		yield return new WaitForSeconds(0.1f);
		
		Util.SetA(changeCard.renderer.material, 0.6f);
		hideShowObject(changeRootCard,true);
		yield return new WaitForSeconds(0.06f);
		
		hideShowObject(changeRootCard,false);
		yield return new WaitForSeconds(0.1f);
		
		Util.SetA(changeCard.renderer.material, 0.8f);
		hideShowObject(changeRootCard,true);
		yield return new WaitForSeconds(0.03f);
		
		hideShowObject(changeRootCard,false);
		yield return new WaitForSeconds(0.1f);
		
		Util.SetA(changeCard.renderer.material, 1f);
		hideShowObject(changeRootCard,true);
		yield return new WaitForSeconds(0.03f);
		
		hideShowObject(changeRootCard,false);
		yield return new WaitForSeconds(0.1f);
		
		Util.SetA(changeCard.renderer.material, 1f);
		hideShowObject(changeRootCard,true);
		yield return new WaitForSeconds(0.03f);
		
		hideShowObject(changeRootCard,false);
		yield return new WaitForSeconds(0.1f);
		
		Util.SetA(changeCard.renderer.material, 1f);
		hideShowObject(changeRootCard,true);
		yield return new WaitForSeconds(0.03f);
		
		hideShowObject(changeRootCard,false);
		yield return new WaitForSeconds(0.1f);
		
		Util.SetA(changeCard.renderer.material, 1f);
		hideShowObject(changeRootCard,true);
	}
	
	// フラッシュアニメ制御用のコルーチン
	IEnumerator fadeInOut(GameObject obj,float step,float sec,bool fadeIn) {
		// Loops (int)step times, setting alpha n/step when fading in or 1 − n/step when fading
		// out, and waits sec × 0.6 / step each time, so the whole fade lasts 0.6 × sec.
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
