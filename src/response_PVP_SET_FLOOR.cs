/// <summary>
/// Holds a PVP_SET_FLOOR reply; the constructor reads nothing from json.
/// </summary>
public class response_PVP_SET_FLOOR : responseBase {
	public response_PVP_SET_FLOOR( JSONObject json ) {
	}
}
