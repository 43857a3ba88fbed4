/*
 * Bobs the "anime" child up and down with an eased bounce and toggles a particle trail on the
 * "Path" child, which starts hidden. Stop halts the bounce and puts the child back at local Y 0.
 */
using UnityEngine;

public class GUIEffectStarStage : MonoBehaviour 
{
    public float bounceSpeedMax = 10f;
    public float bounceAccel = 0.5f;
    public float bounceHt = 3f;

	int bounceDir = 1;

	float bounceSpeed = 0f;
	float cY = 0f;

    bool running = true;

    GameObject trail;
    Transform anime;
    ParticleSystem shuriken;

	// Use this for initialization
	void Start () {
		anime = transform.Find("anime");
        trail = transform.Find("Path").gameObject;

        shuriken = trail.GetComponent<ParticleSystem>();
		SetMoveEffects(false);
	}

    public void SetMoveEffects(bool isOn)
    {
        if (isOn)
        {
            // Clearing first keeps particles left from the last time the trail was shown from
            // reappearing when it turns back on.
            shuriken.Clear();
            trail.SetActive(true);
        }
        else
        {
            trail.SetActive(false);
        }
    }

    public void Stop()
    {
        running = false;
        Util.SetLocalY(anime.transform, 0);
    }

	// Update is called once per frame
	void Update () {

        if (running)
        {
		    float dt = Time.deltaTime;
		
		    if (cY >= bounceHt) {
			    bounceDir = -1;
		    }else if (cY < 0) {
			    bounceDir = 1;
		    }

		    if (bounceDir == 1) {
			    if (bounceSpeed < bounceSpeedMax)
				    bounceSpeed += bounceAccel;
		    }else{
			    if (bounceSpeed > -bounceSpeedMax){
				    bounceSpeed -= bounceAccel;
			    }
		    }
		    cY += dt * bounceSpeed;

            Util.SetLocalY(anime.transform, cY);
        }
	}
}
