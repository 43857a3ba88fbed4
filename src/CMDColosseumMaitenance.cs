using UnityEngine;

public class CMDColosseumMaitenance : CommonDialog 
{
	[SerializeField] 
	private GameStringsFont 		fontMain;
	
	/// <summary>
	/// Set before Show; it is read once when the dialog opens.
	/// </summary>
	public	static string			MaintenanceMessage = string.Empty;
	
	public override void Show (System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f,sizeX,sizeY,aT);
		// fontMain must be assigned in the inspector.
		fontMain.text = MaintenanceMessage;
	}
}
