/*
 * Classifies server error codes made of a four-character prefix plus a number, such as "E-CL300",
 * into UI decisions: offer support or not, show the code or not, which button label to use, and
 * whether to show only a quit button. Each of these tests first splits the code with
 * CheckErrorCode and gives a fixed answer when it cannot parse. Otherwise it branches on the
 * prefix and number. The two player checks instead compare the whole string. SetDialog in
 * APIAccessBase combines these answers.
 */
using UnityEngine;
public class APIAccessCheckError
{
	public APIAccessCheckError()
	{
	}
	//プレイヤーデータを修復対象にする
	public static bool IsPlayerDataBroken( string errorCode )
	{
		if( errorCode != null  &&  errorCode.Equals( "E-AL999" ) )
		{	//E-AL999はセーブデータの改ざんにより指定プレイヤーが削除された場合のエラーコード
			return true;
		}
		return false;
	}
	//プレイヤー引継ぎ済みか
	public static bool IsPlayerAlreadyTransfered( string errorCode )
	{
		// An exact match on "E-AL99"; "E-AL999" is not equal, so this and IsPlayerDataBroken never
		// both hold.
		if( errorCode != null  &&  errorCode.Equals( "E-AL99" ) )
		{	//E-AL99は機種変更により指定プレイヤーが削除された場合のエラーコード
			return true;
		}
		return false;
	}
	//---------------------
	//指定したエラーコードが出たらサポートリンクを押せるようにする
	public static bool CheckErrorCodeForSupport( string errorCode )
	{
		string strKey;
		int    errorNo;
		// Codes that are null, shorter than six characters, or not numeric after the prefix are
		// never routed to support.
		if( !CheckErrorCode( errorCode, out strKey, out errorNo ) )
		{	//エラーコードがメッセージだけとか、DEBUG用とか
			//解析できなかったのでサポート対象外
			return false;
		}
		if( strKey.Equals( "E-AL" ) )
		{	//プレイヤー関連
			// E-AL80 is the only player-prefix code kept from support; E-AL99 and E-AL999 parse to
			// 99 and 999 and return true.
			if( errorNo == 80 )
			{	//80 は sessionIdが一致しないで切断されている
				//機種変更後、かつ古い機種よりサーバーアクセスされてしまった場合
				return false;
			}
			return true;//他のエラーコードはサポートに転送
		}
		else if( strKey.Equals( "E-MN" ) )
		{	//緊急メンテはサポートに転送
			return true;
		}
		if( strKey.Equals( "E-US" ) )
		{	//住人系
			if( errorNo == 20 )
			{	//アイテム送受信カウント超過
				return true;
			}
		}
		else if( strKey.Equals( "E-GA" ) )
		{	//ゲーム系
			if( errorNo == 1 ||
				errorNo == 2 ||
				errorNo == 3 ||
				errorNo == 4 )
			{	//攻撃力不足
				//アイテム不足
				//クリア不可フロア
				//スケジュールが終了している
				return true;
			}
		}
		else if( strKey.Equals( "E-SH" ) )
		{	//ショップ系
			if( errorNo == 10 ||
				errorNo == 11 ||
				errorNo == 20 )
			{	//所持数上限で購入不可
				//指定のルームアイテムが存在しない
				//ルームを使用中のため削除不可
				return true;
			}
		}
		else if( strKey.Equals( "E-PR" ) )
		{	//プロフィール系
			//サポートにパラメータ転送
			return true;
		}
		else if( strKey.Equals( "E-WD" ) )
		{	//指定した酒場はありません
			//指定した入口はありません
			//第２探索者はまだ来店していません
			//指定の依頼はすでに終了しています
			if( errorNo == 11 ||
				errorNo == 13 ||
				errorNo == 15 ||
				errorNo == 31 )
			{	
				return false;
			}
			//その他はサポートに
			return true;
		}
		else if( strKey.Equals( "E-TR" ) )
		{	//パーティ未設定エラー
			//次はパーティ設定を促す
			return true;
		}
		else if( strKey.Equals( "E-CL" ) )
		{	//大闘技場系
			// Inclusive ranges 10..19 and 90..99; any E-CL number not listed falls through to
			// false.
			if( 10 <= errorNo  &&  errorNo <= 19 )
			{	//プレイヤーの基本パラメータ検出エラー
				return true;
			}
			if( 90 <= errorNo  &&  errorNo <= 99 )
			{	//マスターデータ検証系エラー
				return true;
			}
			if( errorNo == 100 || errorNo == 110 )
			{	//ユーザーシークレット系
				return true;
			}
			if( errorNo == 120 || errorNo == 121 )
			{	//ランキングデータ系
				return true;
			}
		}
		return false;
	}
	//---------------------
	//必ずエラーを表示するのか
	//表示するなら「はい」
	//表示しないなら「いいえ」
	public static bool IsErrorCodeForDisp( string errorCode )
	{
		string strKey;
		int    errorNo;
		if( !CheckErrorCode( errorCode, out strKey, out errorNo ) )
		{	//エラーコードがメッセージだけとか、DEBUG用とか
			//解析できなかったので出す
			return true;
		}
		
		// Every E-US and E-FR code is hidden, whatever its number, for example E-US16.
		if( strKey.Equals( "E-US" ) )
		{	//所有アイテムリストから検出
			//-> 引数エラー
			return false;
		}
		if( strKey.Equals( "E-FR" ) )
		{	//お断り系
			//-> 引数エラー
			return false;
		}
		if( strKey.Equals( "E-GA" ) )
		{	//ゲーム系
			if( errorNo == 5 ||
				errorNo == 6 ||
				errorNo == 7 ||
				errorNo == 8 )
			{	//API不正通信
				//プレイヤーパラメータが不正
				//リソースが不正
				//リソースと引数が不正
				return false;
			}
		}
		else if( strKey.Equals( "E-SH" ) )
		{	//ショップ系
			if( errorNo == 30 )
			{	//HPが最大なのにパーティメンバに施術
				return false;
			}
		}
		else if( strKey.Equals( "E-WD" ) )
		{	//酒場系（第２探索者召喚系）
			if( errorNo == 13 ||
				errorNo == 15 ||
				errorNo == 31 )
			{	//指定した入口はありません
				//第２探索者はまだ来店していません
				//指定の依頼はすでに終了しています
				return false;
			}
		}
		else if( strKey.Equals( "E-CL" ) )
		{	//大闘技場系
			// These are half-open ranges, unlike the inclusive ones in CheckErrorCodeForSupport:
			// E-CL10 is shown and E-CL39 is hidden.
			if( 1 <= errorNo  &&  errorNo < 10 )
			{	//プレイヤーパラメータエラー
				return false;
			}
			if( 20 <= errorNo  &&  errorNo < 40 )
			{	//戦闘ミス検出
				return false;
			}
			if( 102 == errorNo  || 103 == errorNo  ||
				104 == errorNo  || 105 == errorNo 
				)
			{	
				return false;
			}
			if( 123 == errorNo )
			{
				return false;
			}
		}
		
		return true;
	}
	//---------------------
	//ボタンラベル変更
	public static string CheckErrorCodeForButtonLabel( string errorCode )
	{
		string strKey;
		int    errorNo;
		// "OK!" is returned both for unparseable codes and for any code no branch matches; an
		// empty string means no custom label, which makes SetDialog use its retry/close/none
		// fallbacks.
		if( !CheckErrorCode( errorCode, out strKey, out errorNo ) )
		{	//エラーコードがメッセージだけとか、DEBUG用とか
			//解析できなかったので出す
			return "OK!";
		}
		if( strKey.Equals( "E-US" ) )
		{	//所有アイテムリストから検出
			//所持アイテム不足
			if( errorNo == 6 )
			{
				return "ショップへ";
			}
			//キャラクターメモリーエラー
			if (errorNo == 13) {
				return string.Empty;
			}
		}
		if( strKey.Equals( "E-FR" ) )
		{	//お断り系
			//サポートへ送らない
			if( errorNo == 10 ||
				errorNo == 11 ||
				errorNo == 12 ||
				errorNo == 13 
				)
			{
				return string.Empty;
			}
		}
		if( strKey.Equals( "E-GA" ) )
		{	//所持アイテム不足
			if( errorNo == 6 )
			{
				return "ショップへ";
			}
			if( errorNo == 8 )
			{
				return "ワールドへ";
			}
			// Any other E-GA number gets an empty label, so an E-GA code never reaches the final
			// "OK!".
			return string.Empty;
		}
		else if( strKey.Equals( "E-SH" ) )
		{
			if( errorNo ==  1 )
			{
				return "ワールドへ";
			}
			return string.Empty;
		}
		else if( strKey.Equals( "E-WD" ) )
		{	//チーム探しに出たその他エラー
			return string.Empty;
		}
		else if( strKey.Equals( "E-CL" ) )
		{	//大闘技場
			// E-CL below 100 gets an empty label, 103 gets a store label, and any other value of
			// 100 or more gets "OK!".
			if( errorNo < 100 )
			{	//大闘技場上の細かいエラーは表示
				return string.Empty;
			}
			if( 103 == errorNo )
			{	//所持草、所持アイテム不足
				return "ストアへ";
			}
		}
		return "OK!";
	}
	
	public static bool IsErrorCodeForQuit( string errorCode )
	{
		string strKey;
		int    errorNo;
		if( !CheckErrorCode( errorCode, out strKey, out errorNo ) )
		{	//エラーコードがメッセージだけとか、DEBUG用とか
			//解析できなかったのでサポート対象外
			return false;
		}
		
		if( strKey.Equals( "E-CL" ) )
		{
			// E-CL198, E-CL199 and E-CL300 make SetDialog use the quit/retry layout; E-CL300 is
			// also the fixed code of its maintenance dialog.
			if( 198 == errorNo || 199 == errorNo || 300 == errorNo )
			{
				return true;
			}
		}
		return false;
	}

	//---------------------
	//PHPからのエラー文字列をキー文字列と数字に分解
	//戻り値：true=最初から調べたら解析できた。
	//		  false=なんかそれ以外の場合(この処理でサポート対象外に)
	private static bool CheckErrorCode( string errorCode, out string strKey, out int errorNo )
	{
		// The outputs are preset so a failed parse leaves an empty key and 0; if TryParse fails,
		// strKey keeps the prefix but false is returned. For example, "E-CL300" has length 7, key
		// "E-CL", and "300" parses to 300, while "E-US1" has length 5 and fails.
		strKey = string.Empty;
		errorNo = 0;
		if( errorCode != null  && errorCode.Length >= 6 )
		{
			//E-XX001
			//先頭４文字をキーにする
			strKey = errorCode.Substring( 0, 4 );
			//後ろの数値
			if( int.TryParse( errorCode.Substring( 4 ), out errorNo ) )
			{
				return true;
			}
		}
		return false;
	}

}
