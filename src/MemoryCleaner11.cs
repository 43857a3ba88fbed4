/*
 * Keeps itself alive across scene loads and, whenever the frame count is a multiple of 15, forces
 * a blocking collection of all generations, then logs Unity and Mono memory figures in MiB.
 */
using UnityEngine;
using System.Text;

public class MemoryCleaner11 : MonoBehaviour
{
	/// <summary>
	/// Reused for every report: resetting Length instead of creating a new builder keeps the report
	/// itself from allocating a builder each time.
	/// </summary>
	private StringBuilder sb = new StringBuilder();

	void Start()
	{
		Debug.Log("Start MemCleaner");
		DontDestroyOnLoad(gameObject);
	}
	
	void Update()
	{
		// 15フレーム毎があんまりフレーム落ちしなかったからそれにしている
		if (Time.frameCount % 15 == 0)
		{
			// 確保していたメモリ領域を解放する
			System.GC.Collect(System.GC.MaxGeneration,System.GCCollectionMode.Forced);
			
			// メモリ情報表示
			DisplayMemInfo();
		}
	}
	
	// メモリ情報表示
	void DisplayMemInfo()
	{
		// 確保されているメモリ容量（単位：MiB）
		double heapMem  = Profiler.GetTotalAllocatedMemory() / 1024.0 / 1024.0;
		
		// 全体的なメモリ容量（単位：MiB）
		double totalMem = Profiler.GetTotalReservedMemory()  / 1024.0 / 1024.0;
		
		// Mono が使用するメモリ容量（単位：MiB）
		double monoUsedMem = Profiler.GetMonoUsedSize() / 1024.0 / 1024.0;
		
		// Mono のメモリ容量
		double monoHeapSize = Profiler.GetMonoHeapSize() / 1024.0 / 1024.0;
		
		// 文字列を出力
		sb.Length = 0;	// 文字列編集前に初期化する
		sb.Append("MemInfo ");
		// N3 prints three decimals with group separators, so 12.3456 MiB shows as 12.346.
		sb.AppendFormat("Unity[{0:N3}/{1:N3}]MiB ", heapMem, totalMem);
		sb.AppendFormat("Mono [{0:N3}/{1:N3}]MiB ", monoUsedMem, monoHeapSize);
		Debug.Log(sb.ToString());
	}
}
