using UnityEngine;

/// <summary>
/// 画面の基本クラス。GUIMain が画面を切り替える時に、切替効果の種類・時間・色をここから読む。
/// 表示する時に、この画面用のフェイスバー (GUIFace / GUIFaceIndicator) の出し方を渡し、下のバー (GUIFace) を
/// 出し直す (出し方は GUIFace.ShowGUI が読む。バーの要らない画面は Outside で外へ置くか、自分の ShowGUI で隠す)。
/// </summary>
public class GUIScreen : GUIBase
{
	/// <summary>
	/// false の間、GUIMain は消える効果を始めない。BeforeHideGUI で落として準備が済んだら立てる。
	/// </summary>
	public bool isFadeOutReady = true;

	public ScreenChangeEffect screenInEffect = ScreenChangeEffect.None;
	public ScreenChangeEffect screenOutEffect = ScreenChangeEffect.None;
	public float effectInTime = 0.1667f;
	public float effectOutTime = 0.1667f;
	public Color effectOutColor = new Color (0f, 0f, 0f, 1f);

	/// <summary>
	/// true のまま表示すると、フェイスバーの上下のクリップを隠す。一覧の画面はクリップを自分の
	/// 枠に合わせて置き、false にする。
	/// </summary>
	protected bool hideClipOnAwake = true;

	public FaceType faceType = FaceType.Default;
	public FaceIndicatorType faceindicatorType = FaceIndicatorType.Default;

	public override void ShowGUI ()
	{
		base.ShowGUI ();
		if (GUIFace.instance != null) {
			GUIFace.instance.faceType = faceType;
			GUIFace.instance.ShowGUI ();
		}
		if (GUIFaceIndicator.instance != null) {
			GUIFaceIndicator.instance.faceindicatorType = faceindicatorType;
			if (hideClipOnAwake) {
				GUIFaceIndicator.HideDrawClip ();
			}
		}
		if (GUIFace.instance != null && hideClipOnAwake) {
			GUIFace.HideDrawClip ();
		}
	}

	/// <summary>
	/// 画面内の選択パネルで項目が選ばれた時に呼ばれる。
	/// </summary>
	public virtual void SelectItem (string name)
	{
	}
}
