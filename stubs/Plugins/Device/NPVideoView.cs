// Stand-in of the game maker's Android video plug-in (Java class jp.fennedor.neptune.plugin.video.NPVideoView, reached
// through the engine's Android bridge by NpMovieController): there is no screen here, so a movie ends as soon as it is played.
using UnityEngine;

[AndroidJavaStandIn("jp.fennedor.neptune.plugin.video.NPVideoView")]
public class NPVideoView
{
	static volatile bool finished = true;

	public static void playVideo(string path, bool isFinishButton, bool isSoundEnable, object activity, object listener)
	{
		Debug.Log("NPVideoView: " + path + " played (no screen)");
		finished = true;
	}

	public static bool getIsPlayFinished() { return finished; }
}
