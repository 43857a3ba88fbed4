/*
 * Shows a dialog whose main text, text color, close-button label and title come from static fields
 * that callers set before Show. Show applies those fields after the base display runs, and Awake
 * and OnDestroy keep a static reference to the live instance.
 */
using UnityEngine;

public class FriendCommonDialog : CommonDialog {

	public static FriendCommonDialog instance;

	[SerializeField]
	private GameStringsFont gsfMain;

	[SerializeField]
	private GameStringsFont gsfCloseButton;

	[SerializeField]
	private GameStringsFont gsfTitle;

	public static string MainMessage;
	public static Color MainColor;
	public static string CloseMessage;
	public static string MainTitle;


	protected override void Awake () {
		base.Awake ();
		instance = this;
	}

	protected override void InitChild (Transform tran)
	{
		base.InitChild (tran);
	}

	public override void Show (System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show (f, sizeX, sizeY, aT);

		gsfMain.text = MainMessage;
		gsfMain.color = MainColor;
		gsfCloseButton.text = CloseMessage;
		gsfTitle.text = MainTitle;
	}

	protected override void OnDestroy() {
		Debug.Log ("OnDestroy FriendCommonDialog");
		instance = null;
	}
}
