/*
 * Builds a settings list with exactly one part, laid out vertically and centred on the panel
 * origin, and then derives the scroll limits against parent2's viewport. AllBuild creates the part
 * and sets minLocate/maxLocate, clamping selectLoc into that range. ResetBuild only repositions
 * and re-shows the part already created, so AllBuild must have run first. The insert-location
 * helpers map a screen point to a row index and back to a world position, using the same row pitch
 * as the layout.
 */
using UnityEngine;

public class GUISelectPanelSetting : GUISelectPanelParts {
	public bool initLocation {get; set;}

	protected override void Awake () {
		base.Awake ();
	}

	public void ResetBuild(ProfileData data)
	{
		Debug.Log("ResetBuild");

		// Layout uses a row pitch of collider height plus margin. The first row centre is the
		// total height/2 - border - pitch/2. With height 100, margin 10 and border 5, one row
		// gives a total of 120 and y = 0.
		if (selectCollider != null)
		{
			float verticalMarginTmp = selectCollider.height + verticalMargin;
			float heightTmp = partsCount * verticalMarginTmp + verticalBorder * 2.0f;
			float locYTmp = heightTmp / 2.0f - verticalBorder - verticalMarginTmp / 2;

			int jct = 0;

			for (int i = 0; i < 1; i++)
			{
				GameObject goTmp = GetOnePart(0);

				goTmp.transform.localPosition = new Vector3(0, locYTmp, -1.0f);
				goTmp.transform.localScale = Vector3.one;

				GUIListPartsSetting partsTemp = goTmp.GetComponent<GUIListPartsSetting>();
				if (partsTemp != null)
				{
					partsTemp.ShowGUI();
				}
				locYTmp -= verticalMarginTmp;
				jct++;
			}
		}
	}
	
	public void AllBuild () {
		InitBuid();
		
		partsCount = 1;

		if (selectCollider != null)
		{
			// Here the row height comes from the BoxCollider size instead of
			// selectCollider.height, unlike ResetBuild and the insert helpers.
			Vector3 temp = selectCollider.GetComponent<BoxCollider>().size;

			float verticalMarginTmp = temp.y + verticalMargin;
			float heightTmp = partsCount * verticalMarginTmp + verticalBorder * 2.0f;
			float locYTmp = heightTmp / 2.0f - verticalBorder - verticalMarginTmp / 2;

			int jct = 0;

			for (int i = 0; i < partsCount; i++)
			{
				GameObject goTmp = AddBuidPart();

				goTmp.name = "ListPart (" + jct + ")";
				goTmp.transform.localPosition = new Vector3(0, locYTmp, 1.0f);

				GUIListPartsSetting partsTemp = goTmp.GetComponent<GUIListPartsSetting>();
				if (partsTemp != null)
				{
					int dum = 123;
					partsTemp.DumDummy = dum;
					Util.SetLocalZ(partsTemp.transform, -1.0f);
				}

				locYTmp -= verticalMarginTmp;
				jct++;
			}
			height = heightTmp;
			listViewRect = boundingRect;
			minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
			// The scroll range spans content height minus viewport height. Content shorter than
			// the viewport gets max equal to min, so it cannot scroll.
			maxLocate = minLocate + heightTmp - parent2.listViewRect.height;
			
			if (maxLocate < minLocate)
				maxLocate = minLocate;

			// initLocation forces a one-time jump back to the top; otherwise selectLoc is only
			// clamped into [minLocate, maxLocate].
			if ((minLocate > selectLoc) || (initLocation == true)) 
			{
				selectLoc = minLocate;
				initLocation = false;
			}
			
			if (maxLocate < selectLoc)
				selectLoc = maxLocate;
		}
	}

	private void InitMinMaxLocation()
	{
		listViewRect = boundingRect;
		minLocate = listViewRect.yMin - parent2.listViewRect.yMin;
		maxLocate = minLocate + height - parent2.listViewRect.height;
		
		if (maxLocate < minLocate)
			maxLocate = minLocate;
		
		if ((minLocate > selectLoc) || (initLocation == true)) 
		{
			selectLoc = minLocate;
			initLocation = false;
		}

		if (maxLocate < selectLoc)
			selectLoc = maxLocate;
	}


	public int GetInsertLoactionOfScreenPoint(Vector2 pos)
	{
		Camera cameraTemp = Singleton<GUIManager>.Instance.camera;
		
		Vector3 posTemp = cameraTemp.ScreenToWorldPoint((Vector3)pos) - this.transform.position;
		
		float objHeight = selectCollider.height;	// 一個幅

		float heightTmp = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2.0f;
		
		// The y offset from the panel is flipped so that downward is positive, then shifted by
		// half the total height plus half a row. With pitch 110 and a total of 120, a point at the
		// panel centre gives 115, which the int cast truncates to index 1.
		float devPos = -posTemp.y + heightTmp / 2.0F + (selectCollider.height + verticalMargin) / 2 ;
		
		return (int)(devPos / (selectCollider.height + verticalMargin));
	}

	public Vector3 GetInsertLoactionOfPanelPoint(Vector2 pos)
	{
		int intLoc = GetInsertLoactionOfScreenPoint(pos);
		float locYTmp = (selectCollider.height + verticalMargin) * intLoc + verticalBorder;
		float heightTmp = partsCount * (selectCollider.height + verticalMargin) + verticalBorder * 2.0f;
		// Converts the row index back to a y offset from the panel centre, and places the result 2
		// units nearer in z than the panel.
		float devPos = heightTmp / 2.0F - locYTmp;
		Vector3 locTemp = new Vector3(this.transform.position.x, this.transform.position.y + devPos, this.transform.position.z - 2.0f);
		
		return locTemp;
	}


	protected override void Update()
	{
		base.Update();
	}
}
