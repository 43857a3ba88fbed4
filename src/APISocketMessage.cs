/*
 * Builds one request in two parts: a string header holding me, activityId, sequenceId and any
 * other presets, and a params dictionary. ToJsonString and ToMsgpackByte wrap the same shape under
 * a content key, for example
 * {"content":{"me":…,"activityId":"120201","sequenceId":"1","params":{…}}}. Nested parameter
 * objects fill a headerless message, and its params dictionary is embedded.
 */
using System.Collections.Generic;
using MiniJSON;
using MsgPack;

/// <summary>
/// WebSocket API 共通 Message
/// </summary>
public class APISocketMessage
{
	private Dictionary<string, string> m_preset;
	private Dictionary<string, object> m_dict;
	private bool m_isHeader = true;

	/// <summary>
	/// With is_header false no me entry is added, and the serializers emit only content holding the
	/// params; nested parameters use this form.
	/// </summary>
	public APISocketMessage ( bool is_header = true ) {
		Clear( is_header );
	}

	public void Clear( bool is_header = true ) {
		m_preset = new Dictionary<string, string>();
		m_dict = new Dictionary<string, object>();
		if ( is_header ) {
			// The user id is read each time a message is created or cleared; SetMe overrides it
			// afterwards.
			m_preset[ "me" ] = NpOAuthController.getUserId().ToString();
		}
		m_isHeader = is_header;
	}

	/// <summary>
	/// 自分の userId
	/// </summary>
	/// <param name="userId">User identifier.</param>
	public void SetMe( int userId ) {
		m_preset[ "me" ] = userId.ToString();
	}

	/// <summary>
	/// 先頭に入る設定値。普通は使わない。なんちゃってシーケンス番号用に。
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="value">Value.</param>
	public void AddPreset( string key, string value ) {
		m_preset[ key ] = value;
	}

	public void SetMessageId( string id ) {
		m_preset[ "activityId" ] = id;
	}

	public void AddMessageParam( string key, string value ) {
		m_dict[ key ] = value;
	}

	public void AddMessageParam( string key, List<object> value ) {
		m_dict[ key ] = value;
	}
	
	/// <summary>
	/// Integers and floats are stored as their ToString text, so 5 is sent as "5"; arrays and lists
	/// keep their element types.
	/// </summary>
	public void AddMessageParam( string key, int value ) {
		m_dict[ key ] = value.ToString();
	}

	public void AddMessageParam( string key, float value ) {
		m_dict[ key ] = value.ToString();
	}

	public void AddMessageParam( string key, int[] value ) {
		m_dict[ key ] = value;
	}

	public void AddMessageParam( string key, int[][] value ) {
		m_dict[ key ] = value;
	}

	public void AddMessageParam( string key, APISocketParameterBase value ) {
		// 同じインスタンスにデータを書き込めないのでわざわざインスタンスを作り直す
		APISocketMessage message = new APISocketMessage( false );
		value.SetRequest( message );
		// Only the nested params dictionary is embedded, without a header or content wrapper.
		m_dict[ key ] = message.m_dict;
	}

	public void AddMessageParam( string key, APISocketParameterBase[] values ) {
		// 同じインスタンスにデータを書き込めないのでわざわざインスタンスを作り直す
		List<Dictionary<string, object>> addList = new List<Dictionary<string, object>>();
		// An empty array yields an empty list; a null array or a null element throws
		// NullReferenceException.
		foreach ( APISocketParameterBase value in values ) {
			APISocketMessage message = new APISocketMessage( false );
			value.SetRequest( message );
			addList.Add( message.m_dict );
		}
		m_dict[ key ] = addList;
	}

	string GetString( APISocketParameterBase value ) {
		APISocketMessage message = new APISocketMessage( false );
		value.SetRequest( message );
		return message.ToJsonString();
	}

	public string ToJsonString() {
		if ( m_isHeader ) {
			// headerとdataを統合したDictionaryを作ってParameterへ
			Dictionary<string, object> all_params = new Dictionary<string, object>();
			foreach ( KeyValuePair<string, string> pair in m_preset ) {
				all_params.Add( pair.Key, pair.Value );
			}
			// Add throws ArgumentException if a preset already uses the key params, so AddPreset
			// must not use that key.
			all_params.Add( "params", m_dict );
			Dictionary<string, object> send_all_params = new Dictionary<string, object>();
			send_all_params[ "content" ] = all_params;
			return Json.Serialize( send_all_params );
		} else {
			Dictionary<string, object> all_params = new Dictionary<string, object>();
			all_params[ "content" ] = m_dict;
			return Json.Serialize( all_params );
		}
	}

	public byte[] ToMsgpackByte() {
		if ( m_isHeader ) {
			// headerとdataを統合したDictionaryを作ってParameterへ
			Dictionary<string, object> all_params = new Dictionary<string, object>();
			foreach ( KeyValuePair<string, string> pair in m_preset ) {
				all_params.Add( pair.Key, pair.Value );
			}
			all_params.Add( "params", m_dict );
			Dictionary<string, object> send_all_params = new Dictionary<string, object>();
			send_all_params[ "content" ] = all_params;
			// Same shape as ToJsonString, packed as MessagePack maps; header values stay strings.
			return new BoxingPacker().Pack ( send_all_params );
		} else {
			Dictionary<string, object> all_params = new Dictionary<string, object>();
			all_params[ "content" ] = m_dict;
			return new BoxingPacker().Pack ( all_params );
		}
	}

}
