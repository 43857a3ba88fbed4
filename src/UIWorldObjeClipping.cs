/*
 * Shows the object and its direct children only while its world z is at or below ClippingZ,
 * tweening fadeScaleObject's scale and toggling their renderers and colliders. Start hides
 * everything, saves the base scales and runs a short hot-time coroutine that resets the shown
 * flag. Update repeats the z test while bUpdate is set and can also rescale the object by its
 * distance to a camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIWorldObjeClipping : MonoBehaviour {
	[SerializeField] private float ClippingZ = -7.45f;
	bool bActivateFlag = false;
	
	
	List<GameObject> goList = new List<GameObject>();
    /// <summary>
    /// rdList and coList hold the renderers and colliders that Activate toggles; both are filled
    /// only in Start.
    /// </summary>
    List<Renderer> rdList = new List<Renderer>();
	List<Collider> coList = new List<Collider>();
	bool bUpdate = true;

	Vector3 goBaseScale;


	enum FADETYPE
	{
		NONE,
		SCALE,
	}

	private FADETYPE FadeInType = FADETYPE.SCALE;
	private FADETYPE FadeOutType = FADETYPE.SCALE;

	[SerializeField] private GameObject fadeScaleObject;

	[SerializeField] private bool bIsFixScaleEvenCamLen = false;
	[SerializeField] private GameObject FixScaleCamera;
	[SerializeField] private string FixScaleCameraName;
	Vector3 FixScaleBaseScale;
	Vector3 scaleRate = new Vector3(1, 1, 1);
	const float FixScaleBaseLen = 0.0000125f;

	const float HotTime = 0.25f;

	bool IsHotTime = false;
	
	IEnumerator StartHotTimeCoroutine()
	{
		IsHotTime = true;
		StartHideActivate();

		yield return new WaitForSeconds(HotTime);
		IsHotTime = false;
	}

	void Start ()
	{
		// 削除するパネル と 子オブジェのスプライト
		GameObject go = base.gameObject;
		if (null != go)
		{
			FixScaleBaseScale = go.transform.localScale;
			goList.Add(go);

			goBaseScale = base.gameObject.transform.localScale;
			
			// Starts at zero scale so nothing shows before the first activation.
			base.gameObject.transform.localScale = new Vector3(0, 0, 0);
		}

		// エフェクトの場合はrenderが複数存在する
		Renderer rd = base.GetComponent<Renderer>();

		if (null != rd)
		{
			rdList.Add(rd);
		
			rd.enabled = false;
		}

		// ワールドポイントの当たり判定を消す
		Collider co = base.GetComponent<Collider>();
		if (null != co)
		{
			coList.Add(co);
			co.enabled = false;
		}
			


		// 子オブジェの追加
		foreach(Transform child in base.transform)
		{
			go = child.gameObject;
			rd = child.gameObject.GetComponent<Renderer>();
			if (null != rd)
			{
				rdList.Add(rd);
				
				rd.enabled = false;
			}

			// ワールドポイントの当たり判定を消す
			co = child.gameObject.GetComponent<Collider>();
			if (null != co)
			{
				coList.Add(co);
				co.enabled = false;
			}
		}
		
		if (FixScaleCamera == null && FixScaleCameraName != string.Empty)
		{
			this.FixScaleCamera = GameObject.Find(FixScaleCameraName);
		}

		// The coroutine calls StartHideActivate at once, which zeroes fadeScaleObject and clears
		// bActivateFlag.
		this.
			StartCoroutine("StartHotTimeCoroutine");
	}
	
	void Update ()
	{
		if (IsHotTime)
		{
		}

		if (bUpdate)
		{
			// Activate ignores repeated values, so calling it every frame only acts when the
			// object crosses ClippingZ.
			if (transform.position.z <= ClippingZ)
			{
				Activate(true);
			}
			else
			{
				Activate(false);
			}
		}

		if (bIsFixScaleEvenCamLen)
		{
			// Requires FixScaleCamera to be assigned or found by name. The scale grows linearly
			// with camera distance and is divided per axis by the scale saved in Start.
			float len = Vector3.Distance(transform.position, FixScaleCamera.transform.position);
			len -= FixScaleBaseLen;

			float value = 1.5624999e-10f + FixScaleBaseLen * len;

			scaleRate.x = value / FixScaleBaseScale.x;
			scaleRate.y = value / FixScaleBaseScale.y;
			scaleRate.z = value / FixScaleBaseScale.z;

			
			transform.localScale = scaleRate;
		}
		else
		{
			scaleRate = new Vector3(1, 1, 1);
		}
	}
	
	void Activate(bool InFlag)
	{
		// Only a change of state does anything, so bActivateFlag must match what is actually
		// shown.
		if (bActivateFlag == InFlag)
		{
			return;
		}
		
		if (bActivateFlag)
		{
			switch(FadeOutType)
			{
				case FADETYPE.NONE:
					foreach (Renderer radio in rdList)
					{
						radio.enabled = false;
					}
				break; 
				
				case FADETYPE.SCALE:
					// Renderers stay on while fadeScaleObject shrinks to zero over 0.15 seconds,
					// so the hiding can be seen.
					foreach (Renderer radio in rdList)
					{
						radio.enabled = true;
					}
					
					iTween.
						ScaleTo(fadeScaleObject, iTween.Hash("x", 0, "y", 0, "z", 0, 
						"time", 0.15f, "islocal", false, "easetype", iTween.EaseType.linear));
			 	break;
			 } 
				
			foreach (Collider colidante in coList)
			{
				colidante.enabled = false;
			}
		}
		else
		{
			foreach (Renderer radio in rdList)
			{
				radio.enabled = true;
			}
					
			switch(FadeInType)
			{
				case FADETYPE.NONE:
					
			
					transform.localScale = goBaseScale;

				break; 
				
				case FADETYPE.SCALE:
					iTween.
						ScaleTo(fadeScaleObject, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, 
						"time", 0.15f, "islocal", false, "easetype", iTween.EaseType.linear, 
						     "onComplete", "EndTweenScale", 
						     "oncompleteparams", "0", "onCompleteTarget", this.gameObject));
					break;
			 } 
				
			// Colliders are enabled only while the object is shown.
			foreach (Collider colidante in coList)
			{
				colidante.enabled = true;
			}
		}
		
		bActivateFlag = InFlag;
	}
	
	public void EndTweenScale()
	{
	}

	/// <summary>
	/// 公開メソッド名：フェードインスタート
	/// </summary>
	public void StartFadeIn()
	{
		// Hides the object first; the next Update shows it again if z is at or below ClippingZ.
		bUpdate = true;
		Activate(false);
	}

	/// <summary>
	/// 公開メソッド名：隠ぺい
	/// </summary>
	public void StartHideActivate()
	{
		bUpdate = true;
		bActivateFlag = false;
		fadeScaleObject.transform.localScale = new Vector3(0, 0, 0);
	}

	/// <summary>
	/// 公開メソッド名：フェードアウトスタート
	/// </summary>
	public void StartFadeOut()
	{
		// With bUpdate off, Update no longer shows the object again, so it stays hidden until
		// StartFadeIn or StartHideActivate.
		bUpdate = false;
		Activate(false);
	}
}
