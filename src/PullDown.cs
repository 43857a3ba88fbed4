/*
 * Turns this GUICollider into a toggle menu whose child colliders slide out on one touch and slide
 * back on the next touch, or on any other touch reported by GUIManager. InitChild collects and
 * hides the children. Awake orders them by local z and wires each child's touch-end to store that
 * child's index in pullDownVal. OpenPullDown and ClosePullDown start position clips built at
 * runtime. Update tracks those clips through openingFlag and closingFlag, hides the children once
 * closing ends, and lets an outside touch close the menu only when neither flag is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class PullDown : GUICollider {
	public bool activePulldown = true;					//<! Pulldown メニューを有効にする
	protected List<GUICollider> pullDowns = new List<GUICollider>();
	public bool pullDownFlag;							//<! Pulldown オブジェクト描画用フラグ
	public float animeTime = 0.1f;						//<! Pulldown animation用時間?
	private bool openingFlag;
	private bool closingFlag;
	private List<System.Action<Touch,Vector2,bool>> eventList;
	private exSpriteBase mySprite;
	
	protected override void Awake () {
		base.Awake();
		
		GUIManager.AddPullDown(this);			//<! GUIManagerにPulldownを登録
		
		// Orders the collected children by ascending local z, so each child's index, and so the
		// value later stored in pullDownVal, follows z order and not hierarchy order.
		pullDowns.Sort(delegate (GUICollider x, GUICollider y) {
			return System.Math.Sign(x.gObject.transform.localPosition.z - y.gObject.transform.localPosition.z);
		});
		
		int pullDownCount = 0;
		foreach(GUICollider pullDownChild in pullDowns){
			// The counter is copied for each child because the delegate captures the variable;
			// without the copy every child would report the final count.
			int temp = pullDownCount;
			pullDownChild.onTouchEnded += delegate(Touch touch,Vector2 pos,bool flag){
				if(flag){
					pullDownVal = temp;						//<! ここで値を代入してpullDownを解除する。
					OnTouchEnded(new Touch(), new Vector2(), true);
				}
			};
			pullDownCount++;
		}

		mySprite = gameObject.GetComponent<exSpriteBase>();
    	InitPullDown();
		pullDownFlag = false;
		openingFlag = false;
		closingFlag = false;
	}
	
	protected override void InitChild (Transform tm){
		base.InitChild(tm);
		
		//Add必須Child 
		GUICollider child = tm.gameObject.GetComponent<GUICollider>();
		if(child != null){
			// Children without an Animation component get one, since MakeOpenAnime plays its clip
			// through gObject.animation.
			Animation anime = child.gObject.animation;
			if(anime == null){
				child.gObject.AddComponent<Animation>();
			}
			child.useSubPhase = true;
			child.gObject.SetActiveRecursively(false);
			pullDowns.Add(child);
		}
	}
	
	/// <summary>
	/// boolean pull down
	/// </summary>
	/// <param name='touch'>
	/// Touch
	/// </param>
	/// <param name='pos'>
	/// Position
	/// </param>
	public override void OnTouchBegan(Touch touch,Vector2 pos){
		base.OnTouchBegan(touch,pos);
		if(pullDownFlag){
			ClosePullDown();
			pullDownFlag = false;
		}else{
			// Clears any earlier choice when opening, so pullDownVal stays -1 until a child is
			// tapped.
			pullDownVal = -1;
			OpenPullDown();
			pullDownFlag = true;
		}
	}
	
	
	public override void ShowGUI(){
		InitPullDown ();
		base.ShowGUI();
	}
	
	public override void HideGUI(){
		InitPullDown ();
		base.HideGUI();
	}
	
	/// <summary>
	/// Builds and plays a one-shot clip that moves local y linearly from firstPos to lastPos over
	/// animeTime; x and z are keyed to their current values so the clip holds them in place.
	/// </summary>
	private void MakeOpenAnime(GameObject go,float firstPos,float lastPos){
		Vector3 vec = go.transform.localPosition;
    	AnimationClip clip = new AnimationClip(  );
   		AnimationCurve curve = AnimationCurve.Linear( 0.0F, firstPos, animeTime, lastPos );
    	clip.SetCurve( "", typeof( Transform ), "localPosition.y", curve );
    	
    	curve = AnimationCurve.Linear( 0.0F, vec.x, animeTime, vec.x );
    	clip.SetCurve( "", typeof( Transform ), "localPosition.x", curve );
    	
    	curve = AnimationCurve.Linear( 0.0F, vec.z, animeTime, vec.z );
    	clip.SetCurve( "", typeof( Transform ), "localPosition.z", curve );
    	go.animation.AddClip( clip, "pullDownAnime" );
    	go.animation.wrapMode = WrapMode.Once;
		go.animation.Play( "pullDownAnime" );	
	}
	
	private void InitPullDown(){
		foreach(GUICollider collider in pullDowns){
			collider.gObject.SetActiveRecursively(true);
			Vector3 posVec = collider.gObject.transform.localPosition;
			// Collapses each child onto this menu's origin but keeps its z, which is the value the
			// Awake sort relies on.
			collider.gObject.transform.localPosition = new Vector3(0,0,posVec.z);
			collider.HideGUI();
		}
	}
	
	protected virtual void OpenPullDown(){
		// Stacks the children by a running y: with this sprite's yMax at 20 and a child whose yMax
		// is 15 and yMin is -15, that child targets 35, the running value becomes 50, and a second
		// child of the same size targets 65.
		float yPos = mySprite.boundingRect.yMax;
		
		foreach(GUICollider collider in pullDowns){
			collider.ShowGUI();
			exSpriteBase spriteBase = collider.gameObject.GetComponent<exSpriteBase>();
			yPos += spriteBase.boundingRect.yMax;
			MakeOpenAnime(collider.gameObject,0,yPos);
			yPos -= spriteBase.boundingRect.yMin;
		}
		openingFlag = true;
	}
	
	protected virtual void ClosePullDown(){
		float yPos = mySprite.boundingRect.yMax;
		
		foreach(GUICollider collider in pullDowns){
			exSpriteBase spriteBase = collider.gameObject.GetComponent<exSpriteBase>();
			yPos += spriteBase.boundingRect.yMax;
			// Same stacking as OpenPullDown, but each clip runs from the stacked position back to
			// 0.
			MakeOpenAnime(collider.gameObject,yPos,0);
			yPos -= spriteBase.boundingRect.yMin;
		}
		closingFlag = true;	

	}
	
	/// <summary>
	/// Update
	/// </summary>
	protected override void Update() {
		base.Update();
		
		if(closingFlag){
			bool animFlag = false;
					
			foreach(GUICollider collider in pullDowns){
				// A child is hidden as soon as its own clip has stopped; the flag clears only when
				// no clip is still playing.
				if(collider.gameObject.animation.isPlaying){
					animFlag = true;
				}else{
					collider.HideGUI();
				}
			}
			if(!animFlag){
				closingFlag = false;	
			}
		}else if(openingFlag){
			bool animFlag = false;
			foreach(GUICollider collider in pullDowns){
				if(collider.gameObject.animation.isPlaying){
					animFlag = true;
				}
			}
			if(!animFlag){
				openingFlag = false;
			}
		}else if(GUIManager.someOneTouch){
			if(activePulldown){
				ClosePullDown();
				pullDownFlag = false;
			}
		}
	}
}
