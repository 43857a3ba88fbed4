/*
 * Plays a one-off animation with its own sound effect after stopping the background music, and
 * waits for the animation to finish. For world index 3 it then holds 1 more second, for index 4 it
 * holds 3 seconds, and otherwise it ends at once. EndAnim sends the static funcName message to the
 * parent, starts the my-page music and destroys this object, so funcName must be set before this
 * runs.
 */
using UnityEngine;

public class WorldCountStopController : MonoBehaviour
{
	[SerializeField]
	private SsSprite spAnim;
	private float fTimer;
	
	public static string funcName = string.Empty;
	
	void Awake()
	{
		GameSoundManager.Instance.stopBGM();
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_YOKOKU_ANIME, false, false, 3);
	}
	
	void Start()
	{
	}
	
	void Update()
	{
		if(masterDataManager.Instance.getWorldIndexFromWorldId(GameManager.instance.SelectWorldId) == 3)
		{
			if(spAnim.IsAnimationFinished())
			{
				fTimer += Time.deltaTime;
				if(1f <= fTimer)
				{
					EndAnim();
				}
			}
		}
		else if(masterDataManager.Instance.getWorldIndexFromWorldId(GameManager.instance.SelectWorldId) == 4)
		{
			if(spAnim.IsAnimationFinished())
			{
				fTimer += Time.deltaTime;
				if(3f <= fTimer)
				{
					EndAnim();
				}
			}
		}
		else if(spAnim.IsAnimationFinished())
		{
			EndAnim();
		}
	}
	
	void EndAnim()
	{
		// SendMessage requires a receiver by default, so a funcName that no component on the
		// parent implements logs an error.
		gameObject.transform.parent.gameObject.SendMessage(funcName);
		GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_MYPAGE);
		Destroy(gameObject);
	}
}
