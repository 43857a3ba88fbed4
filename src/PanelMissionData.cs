/// <summary>
/// Wraps a single PanelSheet; the default constructor supplies an empty sheet rather than null.
/// </summary>
public class PanelMissionData
{
	
	/// <summary>
	/// シート
	/// </summary>
	public PanelSheet sheet;
	
	public PanelMissionData()
	{
		this.sheet = new PanelSheet();
	}
	
	public PanelMissionData( PanelSheet _sheet )
	{
		this.sheet = _sheet;
	}
	
	public void DumpLog() {
	}
}
