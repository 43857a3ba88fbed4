using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// UUIDコントロールクラス
/// </summary>
public class NpUUIDController
{
	private const string RANDOM_CHARS = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

	/// <summary>
	/// 新規ユーザー用のUUIDを生成する
	/// </summary>
	/// <returns>
	/// UUID文字列 (例: 3f2504e0-4f89-11d3-9a0c-0305e82c3301)
	/// </returns>
	public static string GenerateUUID()
	{
		return Guid.NewGuid().ToString();
	}

	/// <summary>
	/// 英数字のランダム文字列を生成する (暗号キー用)
	/// </summary>
	/// <param name='length'>
	/// 文字数
	/// </param>
	public static string randomStr(int length)
	{
		byte[] bytes = new byte[length];
		using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider()) {
			rng.GetBytes(bytes);
		}
		StringBuilder sb = new StringBuilder(length);
		for (int i = 0; i < length; i++) {
			sb.Append(RANDOM_CHARS[bytes[i] % RANDOM_CHARS.Length]);
		}
		return sb.ToString();
	}
}
