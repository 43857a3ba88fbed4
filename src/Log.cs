/*
 * Keeps an in-game log of up to 200 entries in a static queue and draws it with IMGUI. Text,
 * Warning and Error feed _Push, which joins the arguments into one line, echoes it to the Unity
 * console and enqueues it. Keyed calls overwrite an existing entry with the same key instead of
 * adding a row. DrawLogWindow shows the entries at or above a chosen level and scrolls to the
 * bottom after new entries arrive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Log : MonoBehaviour
{
	/// <summary>ログの表示上限</summary>
	private	static	int	LOG_MAX	= 200;

	/// <summary>ログのレベル</summary>
	public	enum	Level
	{
		Text	= 0,
		Warning,
		Error,
		/// <summary>
		/// Max is not a level; it is the modulus for cycling the level button, and LOG_COLOR has
		/// one color for each of the three real levels.
		/// </summary>
		Max
	}

	/// <summary>ログの色</summary>
	private	static	Color[]	LOG_COLOR	= { Color.white, Color.yellow, Color.red };

	/// <summary>表示するログのレベル</summary>
	private	static	Level	_logLevel	= Level.Text;

	/// <summary>ログ文字列を保存するキュー</summary>
	private	static	Queue<LogData>	_logQue	= new Queue<LogData>( LOG_MAX );

	/// <summary>ログウィンドウのScrollView位置</summary>
	private	static	Vector2	_scrollPosition	= Vector2.zero;

	/// <summary>ログウィンドウのリセットが必要かフラグ</summary>
	private	static	bool	_isNeedScrollReset	= false;



	////////////////
	//	パブリック関数群
	////////////////

	/// <summary>テキストログをキューに登録</summary>
	public	static	void	Text( params object[] _message )
	{
		_Push( null, Level.Text, _message );
	}

	/// <summary>警告ログをキューに登録</summary>
	public	static	void	Warning( params object[] _message )
	{
		_Push( null, Level.Warning, _message );
	}

	/// <summary>エラーログをキューに登録</summary>
	public	static	void	Error( params object[] _message )
	{
		_Push( null, Level.Error, _message );
	}

	/// <summary>1行表示のログを上書きするログをキューに登録</summary>
	public	static	void	Text( string _key, params object[] _message )
	{
		// A call with a string and no further arguments, such as Text("hello"), picks this
		// overload. With nothing to format, the key itself is logged as an unkeyed line,
		// "hello\t,".
		if( _message != null && _message.Length == 0 )
		{
			_Push( null, Level.Text, _key );
			return;
		}
		_Push( _key, Level.Text, _message );
	}

	/// <summary>1行表示の警告ログを上書きするログをキューに登録</summary>
	public	static	void	Warning( string _key, params object[] _message )
	{
		if( _message != null && _message.Length == 0 )
		{
			_Push( null, Level.Warning, _key );
			return;
		}
		_Push( _key, Level.Warning, _message );
	}

	/// <summary>1行表示のエラーログを上書きするログをキューに登録</summary>
	public	static	void	Error( string _key, params object[] _message )
	{
		if( _message != null && _message.Length == 0 )
		{
			_Push( null, Level.Error, _key );
			return;
		}
		_Push( _key, Level.Error, _message );
	}



	/// <summary>ログウィンドウ描画用</summary>
	public	static	void	DrawLogWindow( Rect drawArea )
	{
		// 背景描画
		GUI.Box( drawArea, string.Empty );

		// 描画領域を確保
		GUILayout.BeginArea( drawArea );

		// ログレベル切替用ボタン
		if( GUILayout.Button( _logLevel.ToString() ) )
		{
			// Each click advances the filter one level and wraps, for example Error (2) + 1 = 3, 3
			// % 3 = 0, back to Text.
			_logLevel	= ( Level )( ( ( int )_logLevel + 1 ) % ( int )Level.Max );
			_isNeedScrollReset	= true;
		}

		// ScrollView開始
		_scrollPosition	= GUILayout.BeginScrollView( _scrollPosition, true, true );
		int	count	= 0;
		GUIStyle	_style	= new GUIStyle();
		foreach( LogData _log in _logQue )
		{
			// Entries at or above the chosen level are shown, so Text shows all of them and Error
			// shows errors only.
			if( _log.Level >= _logLevel )
			{
				// ログレベルに応じてテキストを色づけする
				_style.normal.textColor	= LOG_COLOR[ (int)_log.Level ];
				GUILayout.Label( count.ToString( "D2" ) + ": " + _keyName( _log.Key ) + _log.Message, _style );
				count++;
			}
		}
		if( _isNeedScrollReset )
		{
			_isNeedScrollReset	= false;
			// Each row is taken to be 20 pixels high, so with 10 visible rows the view jumps to y
			// = 180, near the last row.
			_scrollPosition.y	= count > 0 ? ( count - 1 ) * 20 : 0;
		}

		GUILayout.EndScrollView();

		GUILayout.EndArea();
	}



	////////////////
	//	プライベート変数群
	////////////////

	/// <summary>キー名を表示名に変換</summary>
	private	static	string	_keyName( string _key )
	{
		return string.IsNullOrEmpty( _key ) ? string.Empty : "[" + _key + "] ";
	}

	/// <summary>ログをキューに登録</summary>
	private	static	void	_Push( string _key = "", Level _level = Level.Text, params object[] _message )
	{
		string	_result	= string.Empty;
		foreach( object _i in _message )
		{
			// Each non-null argument is followed by a tab and a comma, while null adds "null" with
			// no separator, so ("a", null, 3) gives "a\t,null3\t,".
			_result	+= _i == null ? "null" : ( _i.ToString() + "\t," );
		}

		// keyつきの場合、次に出力されるべき行を探してメッセージに上書きする
		if( !string.IsNullOrEmpty( _key ) )
		{
			// LogData is a class, so the match is the queued object itself; editing it changes the
			// displayed row in place, with no console echo and no scroll reset.
			LogData	_log	= _logQue.FirstOrDefault( x => x.Key == _key );
			if( _log != null )
			{
				_log.Level	= _level;
				_log.Message	= ( _message == null ) ? "Null" : _result;
				return;
			}
		}

		// 上限を過ぎた場合は古い順に捨てる
		if( _logQue.Count >= LOG_MAX )
		{
			// Once 200 entries are held, the oldest is dropped before the new one is added, so the
			// queue never grows past the limit.
			_logQue.Dequeue();
		}

		LogData	_data	= new LogData();
		_data.Key	= _key;
		_data.Level	= _level;
		_data.Message	= _result;
		_logQue.Enqueue( _data );

		// ログウィンドウのスクロール位置をリセットする必要がある
		_isNeedScrollReset	= true;

		// Unity上に表示するログにレベルに応じたメッセージを表示
		switch( _level )
		{
		case Level.Warning:
			Debug.LogWarning( _data.Message );
			break;
		case Level.Error:
			Debug.LogError( _data.Message );
			break;
		default:
			Debug.Log( _data.Message );
			break;
		}
	}

	/// <summary>
	/// A mutable entry whose Key ties keyed calls to one row; a null or empty Key means the row is
	/// never overwritten.
	/// </summary>
	private	class	LogData
	{
		public	string	Key;
		public	Level	Level
		{
			get;
			set;
		}
		public	string	Message
		{
			get;
			set;
		}
	}
}
