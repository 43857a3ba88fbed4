/*
 * Drives a carousel of GUIListPartROT parts arranged on a circle around the Y axis, where a single
 * angle, selectLoc, rotates the whole ring. Drags turn finger movement into scrollSpeed, and
 * Update spends that speed as inertia. In free mode it decays by power-law friction. In snap mode
 * it slows linearly, then picks a pitch-aligned target (adjustLoc) and eases onto it. Left/right
 * buttons queue steps in MoveCt, which UpdateMoveLR turns into snap targets one at a time. Each
 * frame ends by re-placing every part from the current angle.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISelectPanelROT : GUICollider
{
	/// <summary>
	/// Ring angle in degrees; part i sits at GetLocationByIdx(i) + selectLoc, and 0 (mod 360) is
	/// the front slot. The value itself is not wrapped.
	/// </summary>
	protected  float selectLoc 		= 0;

	private bool isRotParts;
	private bool isZPosRev;
	private bool scaleEffect;
	private float lastAdjustLocLen;
	public List<GUIListPartROT> partObjs;
	private bool touch_begin;
	private GameObject goMoveLeft;
	private GameObject goMoveRight;
	private GUICollider csMoveLeft;
	private GUICollider csMoveRight;
	private bool stillScroll;
	/// <summary>
	/// Signed count of queued button steps: positive for right, negative for left. Any touch on the
	/// panel resets it to zero.
	/// </summary>
	private int MoveCt;
	/// <summary>
	/// Side output of GetCurrentTransPosByIdx, holding the rotation for the part just positioned;
	/// UpdatePartPosAll reads it right after each call.
	/// </summary>
	private Quaternion lastQt;
	private float scrollSpeed;
	private float panelSpeed_;
	private bool isAdjusting;
	/// <summary>
	/// Snap target angle while isAdjusting is true; always a multiple of the pitch, offset by whole
	/// pitches for button steps.
	/// </summary>
	private float adjustLoc;
	private float adj_per_div;
	private float adj_threshold;
	private float min_threshold;
	private float stp_threshold;
	private float accel;
	private float zero_thrh_l;
	private float zero_thrh_s;
	protected Vector2 startLoc 	= new Vector2(0, 0);
	private Vector3 vRotCtr 	= new Vector3(0, 0, 0);
	private float radius 		= 170.0f;
	private float minPitch 		= 5.0f;
	private float maxPitch 		= 180.0f;
	private int btnMoveCT 		= 1;
	private int btnMoveCT2nd 	= 1;
	private bool enableScroll 	= true;
	protected int prevSelectedIdx = -1;
	private bool freeScrollMode = true;
	private Vector3 vecTmp 		= new Vector3(0, 0, 0);
	private float max_scroll_spd = 40.0f;
	private float min_scroll_spd = -40.0f;
	
	public Vector3 VRotCtr
	{
		get {return vRotCtr;}
		set {vRotCtr = value;}
	}
	public float Radius 
	{
		get {return radius;}
		set {radius = value;}
	}
	public float MinPitch
	{
		get {return minPitch;}
		set {minPitch = value;}
	}
	public float MaxPitch
	{
		get {return maxPitch;}
		set {maxPitch = value;}
	}
		
	public bool IsRotParts
	{
		get {return isRotParts;}
		set {isRotParts = value;}
	}

	public bool IsZPosRev
	{
		get {return isZPosRev;}
		set {isZPosRev = value;}
	}

	public int BtnMoveCT
	{
		get {return btnMoveCT;}
		// Setting BtnMoveCT also overwrites BtnMoveCT2nd, so a distinct second-step count must be
		// set after it.
		set {btnMoveCT = value; btnMoveCT2nd = value;}
	}
	public int BtnMoveCT2nd
	{
		get {return btnMoveCT2nd;}
		set {btnMoveCT2nd = value;}
	}

	public bool ScaleEffect
	{
		get {return scaleEffect;}
		set 
		{
			scaleEffect = value;
			if (scaleEffect)
			{
				// Collapses the panel to zero width and height; the snap branch of Update grows it
				// back to 1 as the adjustment closes in, and any touch or free-mode frame restores
				// full scale at once.
				this.transform.localScale = new Vector3(0,0, 1);	
			}
		}
	}

	public float GetRadius(float len, int partsCt)
	{
		float v = GetVirtualPitch(partsCt);
		// The constant converts degrees to radians. With len 100 and 4 parts, the pitch is 90, sin
		// is 1, and the radius is 100.
		float radTmp =len / Mathf.Sin(0.017453292f * v);
		return radTmp;
	}

	public GameObject GetOnePart(int idx)
	{
		return partObjs[idx].gameObject;
	}

	public Vector2 GetStartLoc()
	{
		return startLoc;
	}

	public bool EnableScroll
	{
		get {return enableScroll;}
		set {
			enableScroll = value;
		 }
	}

	protected virtual void PageSE()
	{
	}

	protected override void Awake() 
	{
		base.Awake();
		// Any touch phase on the panel stops an automatic snap and drops queued button steps, so
		// the finger always takes over from the animation.
		this.onTouchBegan += (Touch touch, Vector2 pos) => {
			isAdjusting = false;
			CancelMoveLR();
		};
		this.onTouchMoved += (Touch touch, Vector2 pos) => {
			isAdjusting = false;
			CancelMoveLR();
		};

		this.onTouchEnded += (Touch touch, Vector2 pos, bool flag) => {
			isAdjusting = false;
			CancelMoveLR();
		};
	}
	
	// Use this for initialization
	protected void Start()
	{
	}
	
	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if(activeCollider == false) 
			return;
		
		this.touch_begin = true;
		base.OnTouchBegan(touch, pos);
		startLoc = pos;
	}
	
	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if(activeCollider == false) 
			return;
		if(touch_begin == false)
			return;
		
		base.OnTouchMoved(touch, pos);
		
		if (EnableScroll)
			scrollSpeed = (pos.x - startLoc.x) / 2.2f;
		else
			scrollSpeed = 0;
		selectLoc -= scrollSpeed;
		startLoc = pos;
	}
	
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		base.OnTouchEnded(touch, pos, flag);

		this.touch_begin = false;
	}
	
	public void SetScrollSpeed(float spd)
	{
		this.scrollSpeed = spd;
	}

	public float  GetScrollSpeed()
	{
		return this.scrollSpeed;
	}
		
	public bool StillScroll
	{
		set {stillScroll = value;}
		get {return stillScroll;}
	}
	
	public bool FreeScrollMode
	{
		set {this.freeScrollMode = value;}
		get {return freeScrollMode;}
	}
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);

		// Each arrow button is hooked only once, to the first child with the matching name; its
		// touch-began handler queues a step rather than moving the ring directly.
		if(goMoveLeft == null && tran.name == "MoveLeftBtn")
		{
			goMoveLeft = tran.gameObject;
			csMoveLeft = goMoveLeft.GetComponent<GUICollider>();
			if(csMoveLeft != null)
			{
				csMoveLeft.onTouchBegan += (Touch touch, Vector2 pos) => {
					OnTouchMoveLeft();
				};
			}
		}
		else if(goMoveRight == null && tran.name == "MoveRightBtn")
		{
			goMoveRight = tran.gameObject;
			csMoveRight = goMoveRight.GetComponent<GUICollider>();
			if(csMoveRight != null)
			{
				csMoveRight.onTouchBegan += (Touch touch, Vector2 pos) => {
					OnTouchMoveRight();
				};
			}
		}
	}

	public void OnTouchMoveLeft()
	{
		MoveCt -- ;
	}
	public void OnTouchMoveRight()
	{
		MoveCt ++ ;
	}

	
	public float GetDisToAdjust()
	{
		float disLoc = System.Math.Abs(adjustLoc - selectLoc);
		return disLoc; 
	}
	
	void CancelMoveLR()
	{
		if (scaleEffect)
		{
			scaleEffect = false;
			this.gameObject.transform.localScale = new Vector3(1,1, 1);	
		}
			
		MoveCt = 0;
	}
	
	void UpdateMoveLR()
	{
		int partsCount = partObjs.Count;

		float usePitch = GetUsePitch();
		
		if(goMoveLeft != null)
			Util.SetX(goMoveLeft.transform, -280.0f) ;
		if(goMoveRight != null)
			Util.SetX(goMoveRight.transform, 280.0f) ;
			
		// At most one queued step is started per frame, and only when no snap is running, so the
		// next step waits until the previous target is reached.
		if(isAdjusting == false)
		{
			if(MoveCt > 0)
			{
				isAdjusting = true;
				// The first step moves BtnMoveCT pitches (AdjustLocPlus adds BtnMoveCT - 1 extra
				// on top of one), and later steps use BtnMoveCT2nd. lastAdjustLocLen keeps the
				// full distance for the scale effect.
				adjustLoc = AdjustLocPlus(BtnMoveCT - 1);
				lastAdjustLocLen = adjustLoc - selectLoc;
				BtnMoveCT = BtnMoveCT2nd;
				
				MoveCt--;
			}
			
			if(MoveCt < 0)
			{
				isAdjusting = true;
				
				adjustLoc = AdjustLocMinus(BtnMoveCT - 1);
				lastAdjustLocLen = adjustLoc - selectLoc;
				BtnMoveCT = BtnMoveCT2nd;
				MoveCt++;
			}
		}
		
		// The page sound hook runs whenever the front part changes, but not on the first frame,
		// because prevSelectedIdx starts at -1.
		if(prevSelectedIdx != GetSelectedIdx() && prevSelectedIdx >= 0)
		{
			PageSE();
		}
		prevSelectedIdx = GetSelectedIdx();
	}
		

	void Adjust360()
	{
		// Wraps selectLoc into [0, 360): 725 becomes 5, and -30 becomes 330.
		if(selectLoc > 0)
		{
			while(selectLoc >= 360)
			{
				selectLoc -= 360;
			}
		}
		else if(selectLoc < 0)
		{
			while(selectLoc < 0)
			{
				selectLoc += 360;
			}
		}
	}
	
	float Adjust360(float rot)
	{
		
		if(rot > 0)
		{
			while(rot >= 360)
			{
				rot -= 360;
			}
		}
		else if(rot < 0)
		{
			while(rot < 0)
			{
				rot += 360;
			}
		}
		
		return rot;
	}
	
	float AdjustLocPlus(int pct = 0)
	{
		float usePitch = GetUsePitch();
		
		float locTemp = 0;
		// The 0.001 nudge makes an angle already on a pitch boundary move to the next one. With
		// pitch 60, an angle of 60 gives 120, not 60.
		float selectLoc2 = selectLoc+0.001f;
		// The int cast truncates toward zero, hence the sign split. With pitch 60, an angle of 50
		// gives 60, and -50 truncates to 0 and gives 0, so the result is always the next higher
		// multiple.
		int devPitch = (int)(selectLoc2 / usePitch);
		
		if(selectLoc2 >= 0)
		{
			locTemp = usePitch * (devPitch + 1);
		}
		else
		{
			locTemp = usePitch * devPitch;
		}
		
		locTemp += usePitch * pct;
		
		return locTemp;
	}
	
	float AdjustLocMinus(int pct = 0)
	{
		float usePitch = GetUsePitch();
		
		float locTemp = 0;
		// Mirror of AdjustLocPlus. With pitch 60, an angle of 60 gives 0, 50 gives 0, and -50
		// gives -60, always the next lower multiple.
		float selectLoc2 = selectLoc-0.001f;
		int devPitch = (int)(selectLoc2 / usePitch);
		
		if(selectLoc2 >= 0)
		{
			locTemp = usePitch * (devPitch);
		}
		else
		{
			locTemp = usePitch * (devPitch - 1);
		}
			
		locTemp -= usePitch * pct;
		
		return locTemp;
	}	
	
	float AdjustLocNear()
	{
		float usePitch = GetUsePitch();
		
		float locTemp = 0;
		float selectLoc2 = selectLoc;
		int devPitch = (int)(selectLoc2 / usePitch);
		float ofsLoc = selectLoc2 - devPitch * usePitch;
		
		if(selectLoc2 >= 0)
		{
				// Rounds to the nearest multiple of the pitch, with exact halves going toward
				// zero. With pitch 60, 40 gives 60, 30 gives 0, and -40 gives -60.
				if(ofsLoc > usePitch / 2)
				{
					locTemp = usePitch * (devPitch + 1);
				}
				else
				{
					locTemp = usePitch * (devPitch);
				}
		}
		else
		{
				if(ofsLoc < -usePitch / 2)
				{
					locTemp = usePitch * (devPitch - 1);
				}
				else
				{
					locTemp = usePitch * (devPitch);
				}
		}
		
		return locTemp;
	}

	public float GetUsePitch()
	{
		float usePitchTemp = 360.0f / partObjs.Count;
		
		return usePitchTemp;
	}

	public float GetUsePitch(int ct)
	{
		float usePitchTemp = 360.0f / ct;
		
		return usePitchTemp;
	}
	
	public int GetSelectedIdx()
	{
		int ret = 0;
		float minRot = 10000;
		
		float rotTmp = 0;
		float rotTmpS = 0;
		
		for(int i = 0; i < partObjs.Count ; i++)
		{
			// Each part's angle is wrapped into (-180, 180] and the one closest to 0 wins. With 4
			// parts and selectLoc 100, the angles are 100, 190→-170, 280→-80 and 10, so index 3 is
			// chosen.
			rotTmp = GetLocationByIdx(i) + selectLoc;
			rotTmp = Adjust360(rotTmp);
					
			if(rotTmp > 180.0f )
				rotTmp -= 360.0f;
						
			rotTmpS = System.Math.Abs(rotTmp);
						
			// The comparison is strict, so on a tie the lower index is kept.
			if(minRot > rotTmpS)
			{
				ret = i;
				minRot = rotTmpS;
			}
		}

		return ret ;
	}
	
	public float GetLocationByIdx(int idx)
	{
		float pos = 0.0f;
		
		pos = 0f + GetUsePitch() * idx;
		
		return pos ;
	}
	
	public float GetVirtualPitch()
	{
		float minPit = MinPitch;
		float maxPit = MaxPitch;
		float usePit = GetUsePitch();
		// Clamps the real spacing 360/count into [MinPitch, MaxPitch], or returns MinPitch when
		// the range is inverted. With defaults, 100 parts (3.6) give 5, and 2 parts give 180.
		if(maxPit < minPit)
			return minPit;
		if(usePit < minPit)
			return minPit;
		if(usePit > maxPit)
			return maxPit;
			
		return usePit;
	}

	public float GetVirtualPitch(int ct)
	{
		float minPit = MinPitch;
		float maxPit = MaxPitch;
		float usePit = GetUsePitch(ct);
		if(maxPit < minPit)
			return minPit;
		if(usePit < minPit)
			return minPit;
		if(usePit > maxPit)
			return maxPit;
			
		return usePit;
	}

	public bool IsVirtualPitch()
	{
		float minPit = MinPitch;
		float maxPit = MaxPitch;
		float usePit = GetUsePitch();
		if(maxPit < minPit)
			return true;
		if(usePit < minPit)
			return true;
		if(usePit > maxPit)
			return true;
			
		return false;
	}

	
	public float GetCurrentRotPosByIdx(int idx)
	{
		float posVirtual = 0.0f;
		float posReal = 0.0f;
		float posTemp = 0.0f ;
		
		
		if(IsVirtualPitch() == false)
		{
			posReal = GetLocationByIdx(idx) + selectLoc;
		}
		else
		{
			posVirtual = GetLocationByIdx(idx) + selectLoc;
			
			posVirtual = Adjust360(posVirtual);
			
			// When the spacing is clamped, angles are stretched by virtual/real pitch around the
			// front. With 100 parts the ratio is 5/3.6, so a part at 300 degrees maps to -83.3.
			// One past 150 degrees passes 180 and is clamped, so those parts pile up at the back.
			float ratDv = GetVirtualPitch() / GetUsePitch();
			
			if(posVirtual < 180)
			{
				posReal = posVirtual * ratDv;
			
				if(posReal > 180.0f)
					posReal = 180.0f;
			}
			else
			{
				posReal = (posVirtual - 360f) * ratDv;
			
				if(posReal < -180.0f)
					posReal = -180.0f;
			}
		}			
		
		posTemp = Adjust360(posReal);
		
		return posTemp;
	}
	
	public Vector3 GetCurrentTransPosByIdx(int idx)
	{
		vecTmp.x = 0;
		vecTmp.y = 0;
		// The base point is directly in front of the centre at distance Radius; rotating it about
		// Y by the part's angle puts it on the ring.
		vecTmp.z = -Radius;
		
		
		float rotPosTemp = GetCurrentRotPosByIdx(idx);
		
		Quaternion qt = Quaternion.Euler(0, rotPosTemp, 0);
		
		vecTmp = qt * vecTmp;
		
		// リールの位置により正負入れ替え
		if(IsZPosRev)
		{
			// Flipping z mirrors the ring front-to-back; the part's own Y rotation is negated to
			// match.
			vecTmp.z = -vecTmp.z;
		}
		
		vecTmp.x += VRotCtr.x;
		vecTmp.y += VRotCtr.y;
		vecTmp.z += VRotCtr.z;
		
		float iRot = rotPosTemp;
		
		if (IsRotParts)
		{
			if (IsZPosRev)
			{
				qt = Quaternion.Euler(0, -iRot, 0);
			}
			else
			{
				qt = Quaternion.Euler(0, iRot, 0);
			}
		}
		else
		{
			qt = Quaternion.Euler(0, 0, 0);
		}
		
		lastQt = qt;
		
		return vecTmp;
	}
	
	void UpdatePartPosAll()
	{
		for(int i = 0; i < partObjs.Count ; i++)
		{
			GUIListPartROT part = partObjs[i];
			if(part != null)
			{
				Vector3 pos = GetCurrentTransPosByIdx(i);
				
				Vector3 posTemp= part.gameObject.transform.localPosition;
			
				posTemp.x = pos.x;
				posTemp.y = pos.y;
				posTemp.z = pos.z;
				
				part.gameObject.transform.localPosition = posTemp;
			
				// Relies on lastQt having been written by the GetCurrentTransPosByIdx call just
				// above for this same index.
				part.gameObject.transform.localRotation = lastQt;
			}
		}
	}
	
	public float panelSpeed
	{
		get {return panelSpeed_;}
	}
	
	protected override void Update ()
	{

		// While the flag is false, neither scrolling nor part placement runs, so the ring freezes
		// in place.
		if (GUIManager.finishDialog == false)
		{
			return;
		}

		// Clamping to ±40 degrees per frame caps both drag-driven and externally set speeds.
		if (scrollSpeed > max_scroll_spd)
		{
			scrollSpeed = max_scroll_spd;
		}
		if (scrollSpeed < min_scroll_spd)
		{
			scrollSpeed = min_scroll_spd;
		}
	
	
		base.Update();
		
		panelSpeed_ = scrollSpeed;

		if(this.isTouchMoved == false)
		{
		
			panelSpeed_ = selectLoc;
			 
			int partsCount = partObjs.Count;
			float usePitch = GetUsePitch();
			
			// All thresholds scale with the pitch. With 6 parts (pitch 60): snap-start 12,
			// direction-snap 6, stop 1.5, linear friction 1.2, end tolerance 6 with steps queued
			// and 0.6 without.
			adj_per_div = 5;
			adj_threshold = usePitch / (adj_per_div);
			min_threshold = usePitch / (10);
			
			stp_threshold = usePitch / ( 40 );
			accel = usePitch / ( 50);
			zero_thrh_l = usePitch / (10);
			
			zero_thrh_s = usePitch / (100);

			if (FreeScrollMode)
			{
				selectLoc -= scrollSpeed;
			
				// 動いていても摩擦による減速
				if(stillScroll == false)
				{
					// Friction removes 5% of |speed|^1.2 each frame: a speed of 40 loses about 4.2
					// and becomes about 35.8. Below the stop threshold the speed becomes 0.
					scrollSpeed = System.Math.Sign(scrollSpeed) * System.Math.Max(System.Math.Abs(scrollSpeed) - (float)System.Math.Pow(System.Math.Abs(scrollSpeed),1.2f)*0.05f,0);
					if(System.Math.Abs(scrollSpeed) < stp_threshold)
						scrollSpeed = 0;
				}

				if (scaleEffect)
				{
					scaleEffect = false;
					this.gameObject.transform.localScale = new Vector3(1,1, 1);	
				}
			}
			else
			{
				// The speed is sampled before friction, so the snap decision below uses this
				// frame's speed. diffSpeed is the direction selectLoc is actually moving, since
				// selectLoc -= scrollSpeed.
				float diffSpeed = -scrollSpeed;
				
				float absSpeed = System.Math.Abs(diffSpeed);
				
				if(isAdjusting == false)
				{
					// 自動調整が動いていないとき
					selectLoc -= scrollSpeed;
					
					// 動いていても摩擦による減速
					if(stillScroll == false)
					{
						if(scrollSpeed > 0)
						{
							scrollSpeed -= accel;
							if(scrollSpeed < 0)
								scrollSpeed = 0;
						}
						else if(scrollSpeed < 0)
						{
							scrollSpeed += accel;
							if(scrollSpeed > 0)
								scrollSpeed = 0;
						}
					}
					
					// Fast motion keeps coasting. Medium speed snaps to the next pitch in the
					// direction of travel, and very slow motion snaps to the nearest pitch,
					// starting only if not already aligned.
					if(absSpeed < adj_threshold)
					{
						if(absSpeed > min_threshold)
						{
							if(diffSpeed > 0)
							{
								adjustLoc = AdjustLocPlus();
								
								isAdjusting = true;
							}
							else
							{
								adjustLoc = AdjustLocMinus();
								
								isAdjusting = true;	

							}
						}
						else
						{
							adjustLoc = AdjustLocNear();
							
							if(selectLoc != adjustLoc)
							{
								isAdjusting = true;	
							}
						}
					}
				}
				else
				{
					if (scaleEffect)
					{
						// 自動調整中はここに来る
						float scaleAmount = 1.0f - (System.Math.Abs(adjustLoc - selectLoc) / System.Math.Abs(lastAdjustLocLen)) ;
						Vector3 locScl = this.gameObject.transform.localScale;
						locScl.x = scaleAmount;
						locScl.y = scaleAmount;
						this.gameObject.transform.localScale = locScl;	
						
						// Moves a fifth of the remaining gap per frame, capped at 30 degrees, so
						// long button jumps do not leap in one frame.
						float tempScSpeed = (adjustLoc - selectLoc) / adj_per_div;
						float max_tempScSpeed = 30;
						if (tempScSpeed < -max_tempScSpeed){
							tempScSpeed = -max_tempScSpeed;
						}
						if (tempScSpeed > max_tempScSpeed){
							tempScSpeed = max_tempScSpeed;
						}
						selectLoc += tempScSpeed;
					}
					else
					{
						// Exponential ease: a 60-degree gap becomes 48, then 38.4, and so on, so
						// an end tolerance is needed to finish.
						selectLoc += (adjustLoc - selectLoc) / adj_per_div;
					}
					
					float threshold = 0f;
					// With more steps queued the wider tolerance ends the snap earlier, so chained
					// button steps flow on sooner.
					if(MoveCt == 0)
					{
						threshold = zero_thrh_s;
					}
					else
					{
						threshold = zero_thrh_l;
					}
					//
					// 自動調整終了判定
					//
					if(System.Math.Abs(adjustLoc - selectLoc) < threshold)
					{
						selectLoc = adjustLoc;
						
						scrollSpeed = 0;
						
						isAdjusting = false;
						
						if (scaleEffect)
						{
							scaleEffect = false;
							this.gameObject.transform.localScale = new Vector3(1,1, 1);	
						}
					}
					else if(absSpeed >= adj_threshold )
					{
						isAdjusting = false;
						if (scaleEffect)
						{
							scaleEffect = false;
							this.gameObject.transform.localScale = new Vector3(1,1, 1);	
						}
							
					}
				}
			}
		
		}
	
		UpdateMoveLR();
		UpdatePartPosAll();
	}
}

public class GUISelectPanelRaw : GUISelectPanel
{
	/// <summary>
	/// Extends the height computed by the base class by twice the list view height of parent, or of
	/// parent2 when parent is null.
	/// </summary>
	public override void ShowGUI()
	{
		base.ShowGUI();
		if (parent != null)
			height += parent.listViewRect.height * 2;
		else if (parent2 != null)
			height += parent2.listViewRect.height * 2;
	}

}

public class GUISelectPanelRawLR : GUISelectPanelLR
{
	public override void ShowGUI()
	{
		base.ShowGUI();

		Debug.Log("parent.listViewRect.width " + parent.listViewRect.width);
		width += parent.listViewRect.width * 2;
	}
	
}

public class GUISelectPanelSample : GUISelectPanelParts
{
}
