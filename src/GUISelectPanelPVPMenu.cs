/*
 * Fills a rotating selector with one part per GachaList entry and returns the selected index or
 * part. AllBuild sizes the ring before building: GetRadius gets at least three slots, so one or
 * two entries still get a three-slot ring, while partsCount keeps the real count.
 */
using UnityEngine;

using System.Collections.Generic;
using JsonFx.Json;

public class GUISelectPanelPVPMenu : GUISelectPanelPartsROT
{
	public bool initLocation {set;get;}

	protected override void Awake()
	{
		base.Awake();
		FreeScrollMode = false;
	}

	//現在選択項目を返す
	public int GetSelectedIDX()
	{
		int idx = GetSelectedIdx();
		return idx;
	}

	public GUIListPartsPVPMenu GetSelectedParts()
	{
		int idx = GetSelectedIdx();
		GUIListPartsPVPMenu parts = (GUIListPartsPVPMenu)partObjs[idx];
		return parts;
	}

	protected override void Update ()
	{
		base.Update ();

	}

	public void AllBuild(List<GachaList> datas)
	{
		//サイズは最低値を引く
		int cnt = datas.Count;
		
		if(cnt < 3)
		{
			cnt = 3;
		}

		float _radius = GetRadius(360.0f/2.0f , (int)cnt);
		Radius = _radius;
		// The rotation centre sits 10 units short of the radius along z.
		VRotCtr = new Vector3(0, 0, _radius - 10);

		InitBuid();
		
		partsCount = datas.Count;
		if (selectCollider != null)
		{
			int index = 0;
			for (int i = 0; i < (int)datas.Count ; i++)
			{
				GameObject obj = AddBuidPart();
				// Each part is named by its GachaName and index and receives its entry as GData.
				obj.name = datas[i].GachaName + " (" + index.ToString() + ")";
				
				GUIListPartsPVPMenu pData = obj.GetComponent<GUIListPartsPVPMenu>();
				if (pData != null)
				{
					pData.GData = datas[i];
				}
				index++;
			}			
		}
	}
}
