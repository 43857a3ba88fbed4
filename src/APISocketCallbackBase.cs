using MiniJSON;

/// <summary>
/// WebSocket API Callback時に飛んでくる Interface
/// </summary>
public class APISocketCallbackBase
{
	/// <summary>
	/// MessagePack replies set only id; notice and GetResponse need a JSON reply.
	/// </summary>
	public int id; // messageの id
	public string notice;

	public APISocketCallbackBase() { }

	/// <summary>
	/// Responseを取得し
	/// パースした JSONオブジェクトを、子クラス固有のメンバ変数へ格納する
	/// </summary>
	public virtual void GetResponse( JSONObject json ) { }

}
