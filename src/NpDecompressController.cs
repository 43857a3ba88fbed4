using System.IO;

using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// 解凍コントロールクラス
/// </summary>
public class NpDecompressController
{
	/// <summary>
	/// zipアーカイブのバイト列を指定フォルダへ解凍する (SharpZipLib)
	/// <para>同名のファイルは上書きする。失敗時は IOException 等をそのまま投げる。</para>
	/// </summary>
	/// <param name='data'>
	/// zipアーカイブのバイト列
	/// </param>
	/// <param name='folderPath'>
	/// 解凍先フォルダ
	/// </param>
	public static void DecompressFilesByCSharpZipWithByte(byte[] data, string folderPath)
	{
		Directory.CreateDirectory(folderPath);
		using (MemoryStream stream = new MemoryStream(data)) {
			FastZip fastZip = new FastZip();
			fastZip.ExtractZip(stream, folderPath, FastZip.Overwrite.Always, null, null, null, false, true);
		}
	}
}
