/*
 * A dialog that textures a monster icon from the static monsterId and keeps a static Instance
 * reference while it exists.
 */
using UnityEngine;

public class MonsterLeaderDialog : CommonDialog {

	public static MonsterLeaderDialog Instance;

	/// <summary>
	/// Read in InitChild, so set it before the dialog builds its children; it starts at -1.
	/// </summary>
	public static int monsterId = -1;
	[SerializeField] private GameObject goMonsterIcon;
	
	protected override void Awake() {
		base.Awake();
		Instance = this;
	}

	private void OnDestroy () {
		base.OnDestroy();		
		Instance = null;
	}

	protected override void InitChild(Transform tran) {
		base.InitChild(tran);
		if (goMonsterIcon != null) {
			MonsterManager.SetMonsterIconTexture(goMonsterIcon.renderer.material, monsterId); 
		}
	}

	public override void ClosePanel(bool animation = true)
	{
		// The animation argument is ignored, and closing always animates.
		base.ClosePanel(true);
	}
	

	public override void Show (System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show (f, sizeX, sizeY, aT);	
		// Runs after base.Show, so the sorting order is applied to the dialog once it is shown.
		base.GetComponent<SetSortingOrder>().SettingSortingOrder();		
	}

	private void btnYes () {
		base.ClosePanel(true);
	}
}
