/// <summary>
/// Reads a marquee message and an isForce integer from the response and returns both unchanged
/// through two getter methods.
/// </summary>
public class response_GET_MARQUEE : responseBase
{
	public string marqueeMessage;
	public int isForce;

    public response_GET_MARQUEE(JSONObject json)
    {
        this.marqueeMessage = json.GetString("marqueeMessage");
        this.isForce = json.GetInt("isForce");
    }

    public string GetMarqueeMessage()
    {
        return this.marqueeMessage;
    }

    public int GetMarqueeIsForce()
    {
        return this.isForce;
    }

}
