/*
 * Bobs this object up and down after a random start delay and fades its alpha on request, using
 * its own material copy so that other objects sharing the material keep their color. Stop ends
 * only the bounce, and a fade started by AnimateAlphaTo keeps running in Update.
 */
using UnityEngine;

public class GUIEffectShindenEgg : MonoBehaviour 
{
    public float bounceSpeedMax = 10f;
    public float bounceAccel = 0.5f;
    public float bounceHt = 3f;

	int bounceDir = 1;
	float bounceSpeed = 0f;
	float cY = 0f;
	
	float delay = 0;
	float origy;

    float alpha = 1;// initial value
    float afrom;
    float achange = 1;
    float adir;
    float atime;
    float _time;

    bool running = true;

    Transform anime;
    Material mat;
    Color mcol;

    void Start()
    {
        anime = transform;

        mat = new Material(renderer.sharedMaterial);
        renderer.material = mat;
        mcol = mat.color;

        delay = Random.Range(0.1f, 1f);
    }

    public void Stop()
    {
        running = false;
        origy = anime.transform.localPosition.y;
    }

    void Update()
    {

        if (running)
        {
            float dt = Time.deltaTime;

            if (delay > 0)
            {
                delay -= dt;
                return;
            }

            // Direction flips only once cY passes 0 or bounceHt, and speed changes by bounceAccel
            // per frame rather than per second, so the motion eases and overshoots both limits a
            // little; with the defaults, speed climbs from 0 to 10 in 20 frames.
            if (cY >= bounceHt)
            {
                bounceDir = -1;
            }
            else if (cY < 0)
            {
                bounceDir = 1;
            }

            if (bounceDir == 1)
            {
                if (bounceSpeed < bounceSpeedMax)
                {
                    bounceSpeed += bounceAccel;
                }
            }
            else
            {
                if (bounceSpeed > -bounceSpeedMax)
                {
                    bounceSpeed -= bounceAccel;
                }
            }
            cY += dt * bounceSpeed;

            Util.SetLocalY(anime.transform, origy + cY);
        }


        //Alpha

        if (_time < atime)
        {
            //animating...
            if (_time > atime) _time = atime;
            _time += Time.deltaTime;
            float t = _time / atime;
            SetAlpha(Mathf.Lerp(afrom, achange, t));
        }
    }

    public void SetAlpha(float a)
    {
        alpha = a;

        mcol.a = a;
        mat.color = mcol;
    }

    /// <summary>
    /// Records the start alpha and restarts the timer so Update lerps from afrom to a over t
    /// seconds; a duration of zero or less never starts the fade.
    /// </summary>
    public void AnimateAlphaTo(float a, float t)
    {
        if (a == alpha) return;

        afrom = alpha;
        achange = a;
        atime = t;

        _time = 0;
    }
}
