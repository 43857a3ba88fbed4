/// <summary>
/// Size kinds from SMALL 0 to XDYNAMIC 5, and name IDs where NONE is 0.
/// </summary>
public enum FUKIDASHI_TYPE
{
	SMALL,
	MIDDLE,
	LARGE,
	XLARGE,
	XLARGE_C,
	XDYNAMIC
}

public enum FUKIDASHI_NAME_ID
{
	NONE,
	SIRIUS,
	SPICA
}
