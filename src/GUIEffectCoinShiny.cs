/*
 * Makes the child coins hop at random intervals. Each hop throws one idle coin upward, spawns a
 * Shine object at it after 0.2 s, lets it bounce with shrinking heights, and then tips it onto its
 * side before the coin can be picked again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// State 0 is idle, 1 is launched and waiting to spawn the shine, and 2 is bouncing and then
/// tipping over.
/// </summary>
class CoinObject {
	public int state;
	public Transform tf;
	public float elap;
	public int bounce;
	public float speed;
	public bool moving;
	public float adRot;
	public Vector3 origPos;
	public Vector3 fallRotFrom;
}

public class GUIEffectCoinShiny : MonoBehaviour {
	
	List<CoinObject> coins;
	
	public GameObject Shine;
	// Gravity acceleration
	public float GRAV = 0.7f;
	// Shine interval
	public float MIN_INTERV = 0.5f;
	public float MAX_INTERV = 3f;
	float elap;
	
	public float Y_SPEED_MIN = 5f;
	public float Y_SPEED_MAX = 10f;
	public float ROT_MAX = 50f;
	public float ROT_MIN = 10f;
	
	float interval;
	
	void Start () {
		coins = new List<CoinObject>();
		foreach(Transform child in transform){
			CoinObject ct = new CoinObject();
			ct.tf = child;
			coins.Add(ct);
		}
		
		interval = Random.Range(MIN_INTERV,MAX_INTERV);
	}
	
	void Update () {
		float dt = Time.deltaTime;
		elap += dt;
		interval -= dt;
		if(interval <= 0){
			// If no coin is idle, the launch is skipped. Otherwise random indices are retried
			// until an idle coin is found.
			bool done = !coins.Exists(c => c.state == 0);
			while(!done){
				int co = Random.Range(0,coins.Count);
				CoinObject ct = coins[co];
				if(ct.state > 0){ continue; }
				ct.origPos = ct.tf.localPosition;
				ct.state = 1;
				ct.elap = 0;
				ct.bounce = 0;
				ct.moving = true;
				ct.adRot = Random.Range(ROT_MIN,ROT_MAX);
				ct.speed = Random.Range(Y_SPEED_MIN,Y_SPEED_MAX);
				break;
			}
			interval = Random.Range(MIN_INTERV,MAX_INTERV);
		}
		
		foreach(CoinObject ct in coins){
			if(ct.state > 0){
				AnimCoin(ct);
			}
		}
	}
	
	void AnimCoin(CoinObject co){
		
		// speed and GRAV are amounts per frame and are not scaled by deltaTime.
		co.tf.localPosition += Vector3.up * co.speed;
		// ちらつき防止の為、一回バウンスした際に落下値をセットしリセット.
		if(co.tf.localPosition.y < co.origPos.y){
			co.bounce ++;
			// The fourth landing stops the coin at its start height, and earlier landings relaunch
			// it slower. For example, the first landing gives a speed of 4 to 8, the second 2 to 4
			// and the third about 1.33 to 2.67.
			if(co.bounce > 3){
				co.speed = 0;
				Util.SetLocalY(co.tf, co.origPos.y);
				co.moving = false;
				
				// 落下時傾き量をバウンドごとに少なく
				co.adRot = Random.Range(ROT_MIN,ROT_MAX)/co.bounce;
				// 落下時のY角度から倒れた際の傾きへの補正目標位置を算出
				co.fallRotFrom = co.tf.localEulerAngles;
				
				// 倒れる開始時の時間
				co.elap = 0;
			}else{
				co.speed = Random.Range(4f/co.bounce,8f/co.bounce);
			}
		}
		
		if(co.moving){
			co.speed -= GRAV;
			if(co.speed < -50f){
				co.speed = -50f;
			}
			
			Vector3 angi = co.tf.localEulerAngles;
			co.tf.RotateAround(Vector3.right, co.adRot);
		}
		
		switch(co.state){
		case 1:
			if(co.elap > 0.2f){
				GameObject s = Instantiate(Shine) as GameObject;
				s.transform.parent = co.tf.parent;
				s.transform.position = co.tf.position;
				s.transform.localEulerAngles = Vector3.zero;
				s.transform.localScale = Vector3.one;
				s.layer = co.tf.parent.gameObject.layer;
				co.state ++;
			}
			break;
		case 2:
			if(!co.moving){
				// elap was reset when the coin stopped, so elap*4 reaches 1 at 0.25 s. The coin
				// then lies at 90 degrees on x and returns to idle.
				co.tf.localEulerAngles = Vector3.Lerp( co.fallRotFrom, new Vector3( 90, co.fallRotFrom.y, 0), co.elap*4f);
				
				if(co.elap >= 0.25f){
					co.state = 0;
				}
			}
			break;
		}
		co.elap += Time.deltaTime;
	}
}
