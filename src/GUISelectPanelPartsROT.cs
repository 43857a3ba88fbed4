/*
 * Keeps a template part and makes copies of it for a rotating selection panel. InitBuid destroys
 * the previous copies and starts a new partObjs list. AddBuidPart then clones the template under
 * this panel and appends the copy. partsCount is not filled here.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 回転する選択パネル (GUISelectPanelROT) に、selectParts のひな形から部品を作って並べる。
/// 縦の GUISelectPanelParts、横の GUISelectPanelPartsLR の回転版。
/// </summary>
public class GUISelectPanelPartsROT : GUISelectPanelROT
{
	[SerializeField]
	GameObject _selectParts;

	GUICollider _selectCollider;

	// 部品の数
	protected int partsCount;

	public GameObject selectParts
	{
		get { return _selectParts; }
		set {
			_selectParts = value;
			GetSelectCollider();
		}
	}

	public GUICollider selectCollider
	{
		get {
			// Looked up again whenever it is null, so a template set after Awake is still found.
			if (_selectCollider == null) {
				GetSelectCollider();
			}
			return _selectCollider;
		}
	}

	private GUICollider GetSelectCollider()
	{
		_selectCollider = _selectParts != null ? _selectParts.GetComponent<GUICollider>() : null;
		return _selectCollider;
	}

	protected override void Awake()
	{
		GetSelectCollider();
		base.Awake();
	}

	/// <summary>
	/// ビルドする前に、前に作った部品を破棄してリストを作り直す。
	/// </summary>
	protected void InitBuid()
	{
		if (partObjs != null) {
			foreach (GUIListPartROT it in partObjs) {
				Destroy(it.gameObject);
			}
		}
		partObjs = new List<GUIListPartROT>();
	}

	/// <summary>
	/// ひな形を複製して自分の下に置き、部品リストの最後に加える。
	/// </summary>
	protected GameObject AddBuidPart()
	{
		GameObject card = GameObject.Instantiate(selectParts) as GameObject;
		card.transform.parent = this.transform;
		if (partObjs != null) {
			GUIListPartROT script = card.GetComponent<GUIListPartROT>();
			if (script != null) {
				// No index is written into the part, so its place is only its order in partObjs.
				// Copies without the component are still parented here but not tracked.
				partObjs.Add(script);
			}
		}
		return card;
	}
}
