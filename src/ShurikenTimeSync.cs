/*
 * Scales the particle system's playback speed each frame by the inverse of the frame time,
 * measured in 60 fps frames.
 */
using UnityEngine;

public class ShurikenTimeSync : MonoBehaviour {
    public void Awake()
    {
        if(transform.particleSystem == null)
        {
            Debug.Log("--[TORTADOR] Shuriken Time Sync : Particle is NULL!!!");
        }
    }

    public void Update()
    {
        // Particle이 없으면 Return!
        if(transform.particleSystem == null)
        {
            return;
        }

        // Frame 단위 시간
        float fIter = Time.deltaTime * 60.0f;
        // The tiny offset keeps the division finite when deltaTime is zero.
        fIter += 1e-06f;

        // At 30 fps fIter is about 2, so playback runs at about half speed.
        transform.particleSystem.playbackSpeed = (1.0f / fIter);
    }


    public ShurikenTimeSync() {
	}
}
