/*
 * Plays a timed card sequence as a chain of coroutines. Start deactivates every card root and
 * effect, PlayAnimation waits out the camera moves, and each animate stage starts the next one as
 * its last step. The sequence reveals two cards with flames and bursts, merges them under a white
 * flash, brings in the change card under a sized and tinted light with three flashes, and ends
 * with a pulse. The fade coroutines run alongside the stages and write alpha through Util.SetA on
 * shared materials, so a later stage can overwrite what a fade left.
 */
using UnityEngine;
using System.Collections;

public class CSAnimation_ChoShinka : MonoBehaviour{
	
	
	public GameObject monsterRootCard,monsterCardObj,monsterGlow;
	
	/// <summary>
	/// animateThree uses monsterSize 0 to 3 to pick EffectLight's scale and monsterZokusei 1 to 5
	/// to pick its tint; any other value leaves that scale or color as it already was.
	/// </summary>
	public int monsterZokusei,monsterSize;
	public GameObject changeRootCard,changeCard;
	public GameObject haigoRootCard,haigoCard,haigoGlow;
	public GameObject CameraObj,CameraObj2,flameLeft,flameRight,flameExplode,particleBurst,particleTrail01,particleTrail02;
	bool playBoolean;
	
	public GameObject EffectWhite,EffectBlack,EffectLightCurtain,EffectStreak;
	
	public GameObject EffectMahoujin,EffectLight;
	// Use this for initialization
	void Start () {
		playBoolean = true;
		
		hideShowObject(monsterRootCard,false);
		hideShowObject(haigoRootCard,false);
		hideShowObject(changeRootCard,false);
		hideShowObject(EffectWhite,false);
		hideShowObject(EffectBlack,false);
		hideShowObject(EffectLightCurtain,false);
		hideShowObject(EffectStreak,false);
		hideShowObject(flameRight,false);
		hideShowObject(flameLeft,false);
		hideShowObject(monsterGlow,false);
		hideShowObject(haigoGlow,false);
		hideShowObject(EffectMahoujin,false);
		hideShowObject(EffectLight,false);
		StartCoroutine(PlayAnimation());
	}
	
	IEnumerator PlayAnimation() {
		playBoolean = false;
		
		CameraObj.animation.Play("camera_rotate");
		CameraObj2.animation.Play("camera_shinka_tyou");
		
		yield return new WaitForSeconds(2f);
		
		StartCoroutine(animateOne());
	}
	
	IEnumerator animateOne() {
		flameExplode.particleSystem.Play();
		
		hideShowObject(flameLeft,true);
		hideShowObject(monsterRootCard,true);
		monsterRootCard.animation.Play("cho_main_show");
		particleBurst.particleSystem.Play();
		yield return new WaitForSeconds(1.18f);
		flameExplode.particleSystem.Stop();
		
		yield return new WaitForSeconds(1f);
		// Between the two reveals the explosion and burst emitters are moved along X, so the
		// second card's reveal plays at a different spot.
		Util.SetX(flameExplode.transform, -2.52097f);
		Util.SetX(particleBurst.transform, -2.555715f);
		
		monsterRootCard.animation.Play("cho_readyforMix");
		flameExplode.particleSystem.Play();
		
		hideShowObject(flameRight,true);
		hideShowObject(haigoRootCard,true);
		haigoRootCard.animation.Play("cho_haigo_show");
		particleBurst.particleSystem.Play();
		
		yield return new WaitForSeconds(1.18f);
		flameExplode.particleSystem.Clear();
		
		yield return new WaitForSeconds(1f);
		StartCoroutine(animateTwo());
	}
	
	IEnumerator animateTwo() {
		haigoRootCard.animation.Play("cho_haigo_readyMix");
		
		hideShowObject(monsterGlow,true);
		hideShowObject(haigoGlow,true);
		
		monsterCardObj.animation.Play("cho_mon_small");
		haigoCard.animation.Play("cho_mon_small");
		monsterGlow.animation.Play("cho_effectCol_big");
		haigoGlow.animation.Play("cho_effectCol_big");
		
		yield return new WaitForSeconds(0.6f);
		particleTrail01.particleSystem.Play();
		particleTrail02.particleSystem.Play();
		monsterRootCard.animation.Play("cho_main_mix");
		haigoRootCard.animation.Play("cho_haigo_mix");
		
		yield return new WaitForSeconds(1f);
		hideShowObject(EffectWhite,true);
		// White flash: 6 steps, each waiting 0.3 × 0.6 / 6 = 0.03 s, with alpha 1/6, 2/6 … 1, so
		// it is opaque after about 0.18 s, before animateThree starts 0.3 s later.
		StartCoroutine(fadeInOut(EffectWhite,6f,0.3f,true));
		
		yield return new WaitForSeconds(0.3f);
		StartCoroutine(animateThree());
	}
	
	IEnumerator animateThree() {
		// The trails are destroyed rather than deactivated, so no later code may use
		// particleTrail01 or particleTrail02.
		Destroy(particleTrail01);
		Destroy(particleTrail02);
		
		hideShowObject(haigoRootCard,false);
		// The change card's color is saved, then replaced with 60% black while its root is still
		// hidden; it is put back at the end of this stage.
		Color Original03 = changeCard.renderer.material.color;
		changeCard.renderer.material.color = new Color(0f,0f,0f,0.6f);
		
		yield return new WaitForSeconds(0.2f);
		Util.SetZ(monsterRootCard.transform, monsterRootCard.transform.position.z + 3.4f);
		
		hideShowObject(EffectWhite,false);
		
		switch(monsterSize) {
		case 0:
			EffectLight.transform.localScale = new Vector3(0.35f,0.35f,0.35f);
			break;
		case 1:
			EffectLight.transform.localScale = new Vector3(0.58f,0.58f,0.58f);
			break;
		case 2:
			EffectLight.transform.localScale = new Vector3(0.78f,0.78f,0.78f);
			break;
		case 3:
			EffectLight.transform.localScale = new Vector3(1f,1f,1f);
			break;
		}
		
		switch(monsterZokusei) {
		case 1:
			EffectLight.renderer.material.color = new Color(1f,0.2f,0.2f,0.8f);
			break;
		case 2:
			EffectLight.renderer.material.color = new Color(0f,0.8f,1f,0.8f);
			break;
		case 3:
			EffectLight.renderer.material.color = new Color(0.2f,1f,0.2f,0.8f);
			break;
		case 4:
			EffectLight.renderer.material.color = new Color(1f,0.2f,1f,0.8f);
			break;
		case 5:
			EffectLight.renderer.material.color = new Color(1f,1f,0.2f,0.8f);
			break;
		}
		
		hideShowObject(EffectLight,true);
		
		monsterGlow.animation.Play("cho_effecCol_mahou");
		
		yield return new WaitForSeconds(0.2f);
		hideShowObject(EffectMahoujin,true);
		
		yield return new WaitForSeconds(1.4f);
		hideShowObject(changeRootCard,true);
		// changeCard fades in over 10 steps of 1.2 × 0.6 / 10 = 0.072 s, reaching alpha 1 at 0.72
		// s; the black overlay starts 0.6 s later and fades in over 10 × 0.036 = 0.36 s.
		StartCoroutine(fadeInOut(changeCard,10f,1.2f,true));
		
		yield return new WaitForSeconds(0.6f);
		hideShowObject(EffectBlack,true);
		StartCoroutine(fadeInOut(EffectBlack,10f,0.6f,true));
		
		yield return new WaitForSeconds(1f);
		hideShowObject(EffectLight,false);
		hideShowObject(EffectMahoujin,false);
		// This runs 1.6 s after the change card's fade began and after the black fade ended, so
		// neither fade overwrites the restored color.
		changeCard.renderer.material.color = Original03;
		
		StartCoroutine(animateFour());
	}
	
	IEnumerator animateFour() {
		// The doubled card jumps to three positions 0.7 s apart, each paired with one fadeShow
		// flash of about 0.45 s, so each flash ends before the next starts.
		changeRootCard.transform.localScale = new Vector3(2f,2f,2f);
		hideShowObject(EffectWhite,true);
		changeRootCard.transform.localPosition = new Vector3(1.2f,1f,1.4f);
		StartCoroutine(fadeShow());
		yield return new WaitForSeconds(0.7f);
		changeRootCard.transform.localPosition = new Vector3(-2f,4.2f,1.4f);
		StartCoroutine(fadeShow());
		yield return new WaitForSeconds(0.7f);
		changeRootCard.transform.localPosition = new Vector3(0f,2.8f,1.4f);
		StartCoroutine(fadeShow());
		yield return new WaitForSeconds(0.7f);
		StartCoroutine(animateFive());
	}
	
	IEnumerator animateFive() {
		particleBurst.transform.position = new Vector3(0f,1.6f,2f);
		particleBurst.particleSystem.startColor = new Color(255f,255f,255f);
		
		hideShowObject(EffectBlack,false);
		hideShowObject(EffectWhite,false);
		
		Util.SetA(changeCard.renderer.material, 1f);
		
		changeRootCard.animation.Play("cho_change_show");
		
		hideShowObject(EffectStreak,true);
		yield return new WaitForSeconds(0.1f);
		
		particleBurst.particleSystem.Play();
		
		yield return new WaitForSeconds(0.2f);
		changeRootCard.animation.Play("card_pulse");
		
		yield return new WaitForSeconds(1f);
		// Hands control back by calling EndChoShinka on the object two levels up; this object must
		// have both a parent and a grandparent.
		transform.parent.parent.gameObject.SendMessage("EndChoShinka");
	}
	
	void hideShowObject(GameObject obj,bool show) {
		obj.active = show;
	}
	
	void playAnimation(GameObject obj, string nameAni) {
		obj.animation.Play(nameAni);
	}
	
	/// <summary>
	/// One flash: EffectWhite rises 0.4, 0.7, 1, then it and changeCard step down by 0.2 every 0.05
	/// s, the card one step behind, leaving both at alpha 0 after 0.45 s in total.
	/// </summary>
	IEnumerator fadeShow() {
		Util.SetA(EffectWhite.renderer.material, 0.4f);
		yield return new WaitForSeconds(0.05f);
		Util.SetA(EffectWhite.renderer.material, 0.7f);
		yield return new WaitForSeconds(0.05f);
		
		hideShowObject(changeRootCard,false);
		hideShowObject(EffectLightCurtain,false);
		hideShowObject(changeRootCard,true);
		
		Util.SetA(EffectWhite.renderer.material, 1f);
		Util.SetA(changeCard.renderer.material, 1f);
		yield return new WaitForSeconds(0.1f);
		Util.SetA(EffectWhite.renderer.material, 0.8f);
		yield return new WaitForSeconds(0.05f);
		Util.SetA(EffectWhite.renderer.material, 0.6f);
		Util.SetA(changeCard.renderer.material, 0.8f);
		yield return new WaitForSeconds(0.05f);
		Util.SetA(EffectWhite.renderer.material, 0.4f);
		Util.SetA(changeCard.renderer.material, 0.6f);
		yield return new WaitForSeconds(0.05f);
		Util.SetA(EffectWhite.renderer.material, 0.2f);
		Util.SetA(changeCard.renderer.material, 0.4f);
		yield return new WaitForSeconds(0.05f);
		Util.SetA(EffectWhite.renderer.material, 0f);
		Util.SetA(changeCard.renderer.material, 0.2f);
		yield return new WaitForSeconds(0.05f);
		Util.SetA(changeCard.renderer.material, 0f);
	}
	
	// フラッシュアニメ制御用のコルーチン
	IEnumerator fadeInOut(GameObject obj,float step,float sec,bool fadeIn) {
		Debug.Log("fadeInOut ("+step+","+sec+","+fadeIn+")");
		// Runs (int)step iterations with n from 1. Fading in sets alpha n/step and fading out sets
		// 1 − n/step, so a whole-number step ends exactly at 1 or 0. Each iteration waits sec ×
		// 0.6 / step, so the fade lasts 0.6 × sec; a step below 1 writes nothing.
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
