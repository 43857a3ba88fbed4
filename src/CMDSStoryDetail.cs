/*
 * Dialog whose Show only copies the detail data from the master data's sub-story data into
 * SSDetail. It builds no UI and does not pass the callback on to the base dialog.
 */
using UnityEngine;
using System;

public class CMDSStoryDetail : CommonDialog {

	SubStoryDetail	 SSDetail;

	protected override void Awake ()
	{
		base.Awake ();

	}

	protected override void InitChild(Transform tm){
		base.InitChild (tm);
		if (tm.name == "")
		{		

		}
		else if (tm.name == "")
		{		

		}	
	}

	/// <summary>
	/// The callback, size and animation-time arguments are not used here.
	/// </summary>
	public override void Show (Action<int> f, float sizeX, float sizeY,float aT)
	{
		SubStoryData ss = masterDataManager.Instance.subStoryData;
		SSDetail = ss.detailData;
	}

	protected override void Update ()
	{
		base.Update ();
		return;
	}

	public override void ClosePanel (bool animation = true) {
		base.ClosePanel(animation);
	}

}
