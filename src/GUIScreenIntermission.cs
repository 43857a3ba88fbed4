/*
 * Shows decorative hint images while a screen change is pending, then moves on to nextScreen once
 * intermissionTime seconds of real time have passed. When it starts, it opens the shared
 * FakeDialog, and when destroyed it closes that dialog if it is still open. After ShowGUI, a
 * coroutine picks a new hint every 3.5 seconds and loads its prefab from an asset bundle. It fades
 * the previous hint out and destroys it, and fades the new one in with iTween. inObj and outObj
 * carry the current and outgoing hint between the coroutine and the fade callbacks.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ミッション失敗時の情報
/// </summary>
public class GUIInfoText
{
	public string text;
}

/// <summary>
/// 画面読み込んでから次の画面遷移に進む前に
/// 進化情報を表示する
/// </summary>
public class GUIScreenIntermission : GUIScreen
{
	public string nextScreen;
	public float intermissionTime;	
	
	private float startTime;
	
	public string[] evolutionHints;
	
	private GameObject inObj;
	private GameObject outObj;
	
	// Use this for initialization
	private void Awake() {
		startTime = Time.realtimeSinceStartup;

		base.Awake();
	}

	private void Start()
	{
		base.Start();

		// Resets the timer set in Awake, so the countdown is measured from Start.
		startTime = Time.realtimeSinceStartup;

		FakeDialog.sDuration = 1000000;
		 
		//公平委員会用のフェイクダイアログを発生させる
		//安全のため画面スキップ時強制的にスキップさせる
		GUIMain.ShowCommonDialog( null, "FakeDialog",true);
	}

	private void OnDestroy()
	{
		if( FakeDialog.s_Instance != null )
		{
			//通信が未完了の場合強制終了で画面遷移した際に、時間が終わったらパネルを削除する  
			FakeDialog.s_Instance.ClosePanel( true );
		}
	}
	
	// Update is called once per frame
	private void Update () {
		// Real time is used, so the countdown also runs when the time scale is zero. An empty
		// nextScreen keeps this screen up indefinitely.
		if(startTime + intermissionTime < Time.realtimeSinceStartup && !string.IsNullOrEmpty(nextScreen)){
			GUIMain.GoScreen(nextScreen, true);
		}
	}
	
	public override void ShowGUI ()
	{
		base.ShowGUI ();
		
		StartCoroutine(ViewHint());
	}
	
	private IEnumerator ViewHint()
	{
		int oldRnd = -1;

		while(true)
		{
			// Hint 0 only counts when evolution is released. With 4 hints and evolution not
			// released, eligible is 3.
			int eligible = evolutionHints.Length - (masterDataManager.Instance.IsEvolutionReleased ? 0 : 1);
			if(eligible > 0){
				
				int rnd = 0;

				
				// Redraws until the index differs from the previous one. When evolution is not
				// released, index 0 becomes oldRnd and forces another draw. With only one eligible
				// hint, that hint is shown again.
				do {
					rnd = Random.Range(0, evolutionHints.Length);
					
					if(!masterDataManager.Instance.IsEvolutionReleased && rnd == 0){
						rnd = oldRnd;
					}
					
				} while(rnd < 0 || (oldRnd == rnd && eligible > 1));
				
				oldRnd = rnd;
				
				// inObj is null on the first pass, so nothing fades out then.
				if(null != inObj)
				{
					// The outgoing hint is kept in outObj so that OnComplete can destroy it after
					// its 0.5 s fade.
					outObj = inObj;
					
					iTween.ValueTo(gameObject, iTween.Hash(
						"from", 1.0f, 
						"to", 0.0f, 
						"time", 0.5f, 
						"onupdate", "UpdateFadeOut", 
						"oncomplete", "OnComplete"));
				}

				// 遷移後に賑やかしとして出す画像になっています。
				StartCoroutine(AssetManager.St_LoadGameObjectAsync("Intermission/" + evolutionHints[rnd],
					evolutionHints[rnd], 
					(obj) => 
				{
					Debug.Log("set from bundle");
					// inObj is assigned only when the asynchronous load finishes, so it can lag
					// behind the choice made in this pass.
					inObj = (GameObject) Instantiate(obj);
					inObj.transform.parent = transform;
					
					iTween.ValueTo(gameObject, iTween.Hash(
						"from", 0.0f, 
						"to", 1.0f, 
						"time", 0.5f, 
						"onupdate", "UpdateFadeIn"));
					// The new hint stays hidden until the first fade-in update sets its alpha and
					// activates it.
					inObj.SetActive(false);

				},true));
			}
			// One hint cycle every 3.5 seconds, even if no hint was eligible this time.
			yield return new WaitForSeconds(3.5f);
		}
	}
	
	/// <summary>
	/// Sets the alpha of every direct child's sprite, border and font colours to value, from 0 to
	/// 1. Deeper descendants are not touched.
	/// </summary>
	private void UpdateFadeIn(float value){
		
		foreach(Transform child in inObj.transform){
			exSprite sprite = child.GetComponent<exSprite>();
			exSpriteBorder spriteB = child.GetComponent<exSpriteBorder>();
			exSpriteFont spriteF = child.GetComponent<exSpriteFont>();
			
			if(sprite != null){
				Color c = sprite.color;
				c.a = value;
				sprite.color = c;
			}
			
			if(spriteB != null){
				Color c = spriteB.color;
				c.a = value;
				spriteB.color = c;
			}
			
			if(spriteF != null){
				Color c1 = spriteF.topColor;
				c1.a = value;
				spriteF.topColor = c1;
				
				Color c2 = spriteF.botColor;
				c2.a = value;
				spriteF.botColor = c2;
			}
			
			inObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// Mirrors UpdateFadeIn on outObj, with value going from 1 to 0, and does not change whether it
	/// is active.
	/// </summary>
	private void UpdateFadeOut(float value){
		
		foreach(Transform child in outObj.transform){
			exSprite sprite = child.GetComponent<exSprite>();
			exSpriteBorder spriteB = child.GetComponent<exSpriteBorder>();
			exSpriteFont spriteF = child.GetComponent<exSpriteFont>();
			
			if(sprite != null){
				Color c = sprite.color;
				c.a = value;
				sprite.color = c;
			}
			
			if(spriteB != null){
				Color c = spriteB.color;
				c.a = value;
				spriteB.color = c;
			}
			
			if(spriteF != null){
				Color c1 = spriteF.topColor;
				c1.a = value;
				spriteF.topColor = c1;
				
				Color c2 = spriteF.botColor;
				c2.a = value;
				spriteF.botColor = c2;
			}
		}
	}
	
	private void OnComplete(){
		if(null != outObj)
		{
			Destroy(outObj);
		}
	}
}
