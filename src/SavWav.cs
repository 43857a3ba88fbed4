using System;
using System.IO;
using UnityEngine;

/// <summary>
/// AudioClip と WAV(16bit PCM) の変換. AssetManager saves downloaded clips with Save and rebuilds
/// them from the saved bytes with GetSamples / GetHeaderInfo.
/// </summary>
public static class SavWav
{
	private const int HEADER_SIZE = 44;
	private const float RESCALE = 32767.0f;

	/// <summary>
	/// Writes the clip as a .wav file (the extension is added when missing).
	/// </summary>
	public static bool Save(string filename, AudioClip clip)
	{
		if (!filename.ToLower().EndsWith(".wav")) {
			filename += ".wav";
		}
		string dir = Path.GetDirectoryName(filename);
		if (!string.IsNullOrEmpty(dir)) {
			Directory.CreateDirectory(dir);
		}

		float[] samples = new float[clip.samples * clip.channels];
		clip.GetData(samples, 0);

		using (FileStream fs = new FileStream(filename, FileMode.Create))
		using (BinaryWriter w = new BinaryWriter(fs)) {
			int dataSize = samples.Length * 2;
			w.Write(new char[] { 'R', 'I', 'F', 'F' });
			w.Write(HEADER_SIZE - 8 + dataSize);
			w.Write(new char[] { 'W', 'A', 'V', 'E' });
			w.Write(new char[] { 'f', 'm', 't', ' ' });
			w.Write(16);								// fmt チャンクの大きさ
			w.Write((short)1);							// PCM
			w.Write((short)clip.channels);
			w.Write(clip.frequency);
			w.Write(clip.frequency * clip.channels * 2);	// バイト/秒
			w.Write((short)(clip.channels * 2));		// ブロックサイズ
			w.Write((short)16);							// ビット数
			w.Write(new char[] { 'd', 'a', 't', 'a' });
			w.Write(dataSize);
			foreach (float s in samples) {
				w.Write((short)(Mathf.Clamp(s, -1.0f, 1.0f) * RESCALE));
			}
		}
		return true;
	}

	/// <summary>
	/// The 16bit samples of a WAV file as floats in -1..1 (all channels interleaved).
	/// </summary>
	public static float[] GetSamples(byte[] wav)
	{
		if (wav == null || wav.Length <= HEADER_SIZE) {
			return new float[0];
		}
		int count = (wav.Length - HEADER_SIZE) / 2;
		float[] samples = new float[count];
		for (int i = 0; i < count; i++) {
			samples[i] = BitConverter.ToInt16(wav, HEADER_SIZE + i * 2) / RESCALE;
		}
		return samples;
	}

	/// <summary>
	/// The channel count in the header of the WAV that starts at offset.
	/// </summary>
	public static int GetHeaderInfo(byte[] wav, int offset)
	{
		if (wav == null || wav.Length < offset + HEADER_SIZE) {
			return 1;
		}
		return BitConverter.ToInt16(wav, offset + 22);
	}
}
