/*
 * Shows one friend from a shake search inside a dialog by loading a display-only result row bound
 * to the static data. Its back and OK buttons forward to the shake result screen and then close
 * the panel.
 */
using UnityEngine;

public class FriendShakeRequestDialog : CommonDialog
{

	public static FriendShakeRequestDialog instance = null;

	/// <summary>
	/// Must be set before Show, which hands it to the result row unchanged.
	/// </summary>
	public static userFriendData data;

	[SerializeField]
	private GameObject parent;

	protected override void Awake()
	{
		instance = this;

		base.Awake();
	}

	private void OnDestroy()
	{
		base.OnDestroy();
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	public override void Show
	(
		System.Action<int> f
	, float sizeX
	, float sizeY
	, float aT
	)
	{

		base.Show(f, sizeX, sizeY, aT);

		GameObject obj = GUIManager.LoadCommonGUI ("FriendSearchShakeResult/Parts", parent);
		obj.transform.localScale = Vector3.one;
		GameObject target = null;
		// If several direct children match, the last one wins; if none matches, the row is left
		// unconfigured.
		foreach (Transform tran in obj.transform) 
		{
			if(tran.gameObject.name == "FriendSearchShakeResultParts")
			{
				target = tran.gameObject;
			}
		}

		if (null != target)
		{
			target.transform.localPosition = Vector3.zero;
			target.transform.localScale = Vector3.one;

			GUIListPartsFriendSearchShakeResult partsScr = target.GetComponent<GUIListPartsFriendSearchShakeResult>();
			partsScr.friendStatus = data;
			// The row here only displays, so taps are disabled and no select sound plays.
			partsScr.activeCollider = false;
			partsScr.playSelectSE = false;
		}
	}

	protected override void Update()
	{
		base.Update();
	}

	public void ButtonBack()
	{
		// Both buttons expect GUIScreenFriendSearchShakeResult.instance to exist when pressed.
		GUIScreenFriendSearchShakeResult.instance.Cancel ();
		ClosePanel (true);
	}

	public void ButtonOk()
	{
		GUIScreenFriendSearchShakeResult.instance.RequestSend ();
		ClosePanel (true);
	}
}
