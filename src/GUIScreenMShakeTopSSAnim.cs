using UnityEngine;

/// <summary>
/// Cycles the sprite through ssAnimList, switching to the next animation each time the current one
/// reaches its last frame.
/// </summary>
public class GUIScreenMShakeTopSSAnim : MonoBehaviour
{
		// SS
		SsSprite ss ;
		// 動物リスト
		[SerializeField]
		SsAnimation[] ssAnimList;
	
		//どの動物を再生する
		private int PlayIndex ;
	
		// Use this for initialization
		void	Start()
		{
				ss = GetComponent<SsSprite>();

				PlayIndex = 0 ;
		}
	
		// Update is called once per frame
		void	Update()
		{
				// アニメーションが終わったら
				if( ss.IsLastFrame() )
				{
						// 再生する動物を入れ替える
						PlayIndex = ( PlayIndex + 1 ) % ssAnimList.Length ;
						// Index wraps with modulo, so the list repeats; an empty list would divide
						// by zero.
						ss.ReplaceAnimation( ssAnimList[PlayIndex] ) ;

						// 動物再生始める
						ss.ResetAnimationStatus();
						ss.Play();
						ss.AnimFrame = 0;
				}
		}
}
