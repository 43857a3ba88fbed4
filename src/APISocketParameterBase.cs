/// <summary>
/// Base request type; SetRequest adds nothing unless a subclass overrides it.
/// </summary>
public class APISocketParameterBase
{
	public APISocketParameterBase() { }

	public virtual void SetRequest( APISocketMessage message ) { }
}
