/*
 * Holds a paid count and a free count, both starting at 0; the setters store any value, negatives
 * included, without checks.
 */
using UnityEngine;

/// <summary>
/// スタピ保持情報
/// </summary>
public class StarPieceInfo
{
	private int payment_num;   // 有料ガチャのかず
	private int free_num;      // 無料ガチャのかず

	#region Method

	public StarPieceInfo ()
	{
		payment_num = 0;
		free_num    = 0;
	}

	public int PaymentNum {
		get 
        {
            return payment_num;
		}
		set {
			payment_num = value;
		}
	}

	public int FreeNum {
		get 
        {
            return free_num;
		}
		set 
        {
			free_num = value;
		}
	}

	#endregion

	#region Folk
	//釘付け
	public void DumpLog()
	{
		
	}
	#endregion
}
