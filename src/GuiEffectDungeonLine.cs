/*
 * Plays a staged line effect: a bottom line widens, then one side line chosen by LineNumber grows
 * upward, then a top line widens. Build runs once, from Start or from the first Init. It finds the
 * sprites at any depth, gives each its own material copy and scales the stage times by mult. Init
 * resets the scales, shows only the bottom line and starts the clock. Update then drives each
 * stage by elapsed time until HideLines stops it.
 */
using UnityEngine;

public class GuiEffectDungeonLine : MonoBehaviour {

	exSprite 			line_top;
	exSprite			line_bottom;

	exSprite[]			lines;

	/// <summary>
	/// Used as an index into lines, so 0 to 5 select line_1 to line_6. Init also places the top
	/// line for each of these values.
	/// </summary>
	public int			LineNumber = 4;
	public float		mult = 10f;

	/// <summary>
	/// Build multiplies these stage windows by mult. With the defaults and a mult of 10, the bottom
	/// stage runs from 0 to 0.5 s, the side from 0.5 to 1.5 s and the top from 1.5 to 2 s.
	/// </summary>
	public float		bot_t_start = 0f;
	public float		bot_t_end = 0.05f;

	public float		side_t_start = 0.05f;
	public float		side_t_end = 0.15f;

	public float		top_t_start = 0.15f;
	public float		top_t_end = 0.20f;

	public bool			playSound = true;

	Vector2				line_bot_offset;
	Vector3				line_bot_scale;
	Vector2				line_side_tscale;
	Vector3				line_side_scale;
	Vector2				line_top_tscale;
	Vector3				line_top_scale;

	float				elap = 0;
	bool				isRunning = false;

	Material			mat_top;
	Material			mat_bot;
	Material[]			mat_lines;

	/// <summary>
	/// Ensures the stage times are multiplied only once, however often Init is called.
	/// </summary>
	bool				isBuilt = false;

	// Use this for initialization
	void Start () {
		Build ();
	}
	
	protected void InitChild( Transform child ) {
		// Recursing before the name check lets the named lines sit at any depth.
		foreach( Transform gc in child ) {
			InitChild(gc);
		}
		if (child.name == "line_top") {
			line_top = child.gameObject.GetComponent<exSprite>();
			// Assigning a copy of the material keeps later offset and scale changes on this line
			// alone.
			mat_top = new Material(child.gameObject.renderer.sharedMaterial);
			child.gameObject.renderer.material = mat_top;
		} else if(child.name == "line_bottom") {
			line_bottom = child.gameObject.GetComponent<exSprite>();
			mat_bot = new Material(child.gameObject.renderer.sharedMaterial);
			child.gameObject.renderer.material = mat_bot;
		} else if(child.name == "line_1") {
			lines[0] = child.gameObject.GetComponent<exSprite>();
			mat_lines[0] = new Material(child.gameObject.renderer.sharedMaterial);
			child.gameObject.renderer.material = mat_lines[0];
		} else if(child.name == "line_2") {
			lines[1] = child.gameObject.GetComponent<exSprite>();
			mat_lines[1] = new Material(child.gameObject.renderer.sharedMaterial);
			child.gameObject.renderer.material = mat_lines[1];
		} else if(child.name == "line_3") {
			lines[2] = child.gameObject.GetComponent<exSprite>();
			mat_lines[2] = new Material(child.gameObject.renderer.sharedMaterial);
			child.gameObject.renderer.material = mat_lines[2];
		} else if(child.name == "line_4") {
			lines[3] = child.gameObject.GetComponent<exSprite>();
			mat_lines[3] = new Material(child.gameObject.renderer.sharedMaterial);
			child.gameObject.renderer.material = mat_lines[3];
		} else if(child.name == "line_5") {
			lines[4] = child.gameObject.GetComponent<exSprite>();
			mat_lines[4] = new Material(child.gameObject.renderer.sharedMaterial);
			child.gameObject.renderer.material = mat_lines[4];
		} else if(child.name == "line_6") {
			lines[5] = child.gameObject.GetComponent<exSprite>();
			mat_lines[5] = new Material(child.gameObject.renderer.sharedMaterial);
			child.gameObject.renderer.material = mat_lines[5];
		}
	}
	
	void Build() {
		if ( !isBuilt ) {
			lines = new exSprite[6];
			mat_lines = new Material[6];
			foreach( Transform child in this.transform ) {
				InitChild(child);
			}
			isRunning = false;
			
			bot_t_start *= mult;
			bot_t_end *= mult;
			
			side_t_start *= mult;
			side_t_end *= mult;
			
			top_t_start *= mult;
			top_t_end *= mult;
			
			HideLines ();

			isBuilt = true;
		}
	}
	
	public void Init () {

		Build();

		// Resetting the clock makes a repeated Init replay the effect from the start.
		elap = 0;

		for (int i = 0; i < lines.Length; i++) {
			lines[i].gameObject.SetActive(false);
		}
		line_bottom.gameObject.SetActive(true);
		line_top.gameObject.SetActive(false);

		// Set Starting Scale:
		line_bot_offset.x = 1;
		// The bottom line starts at zero width with its texture shifted by one full unit. The side
		// and top lines start at zero along the axis they grow on.
		line_bot_offset.y = 0;
		mat_bot.SetTextureOffset("_MainTex", line_bot_offset);
		
		line_bot_scale.x = 0;
		line_bot_scale.y = 1;
		line_bot_scale.z = 1;

		line_side_tscale.x = 1;
		line_side_tscale.y = 0;
		line_side_scale.x = 1;
		line_side_scale.y = 0;
		line_side_scale.z = 1;

		line_top_tscale.x = 0;
		line_top_tscale.y = 1;
		line_top_scale.x = 0;
		line_top_scale.y = 1;
		line_top_scale.z = 1;

		isRunning = true;

		// Set Side Line Position
		if ( LineNumber == 5 ) {
			// Any other LineNumber leaves the top line where it already is.
			line_top.transform.localPosition = new Vector3(90.89093f, 606.0427f, line_top.transform.localPosition.z);
		} else if ( LineNumber == 4 ) {
			line_top.transform.localPosition = new Vector3(94.8292f, 451.7463f, line_top.transform.localPosition.z);
		} else if ( LineNumber == 3 ) {
			line_top.transform.localPosition = new Vector3(72.64429f, 360.5397f, line_top.transform.localPosition.z);
		} else if ( LineNumber == 2 ) {
			line_top.transform.localPosition = new Vector3(53.74646f, 269.3349f, line_top.transform.localPosition.z);
		} else if ( LineNumber == 1 ) {
			line_top.transform.localPosition = new Vector3(38.83911f, 185.2307f, line_top.transform.localPosition.z);
		} else if ( LineNumber == 0 ) {
			line_top.transform.localPosition = new Vector3(18.84058f, 88.56555f, line_top.transform.localPosition.z);
		}

	}

	public void HideLines() {
		line_top.gameObject.SetActive(false);
		line_bottom.gameObject.SetActive(false);

		foreach( exSprite line in lines ) {
			line.gameObject.SetActive(false);
		}

		isRunning = false;
	}

	// Update is called once per frame
	void Update () {
		if ( !isRunning ) {
			return;
		}

		float dt = Time.deltaTime;
		// Time.deltaTime is zero while the time scale is zero, so a 2 ms step keeps the effect
		// advancing.
		if ( dt <= 0 ) {
			dt = 0.002f; // 2ms
		}
		elap += dt;

		if ( elap >= bot_t_start ) {
			// Lerp clamps its input, so each stage holds its end value once its window has passed.
			// At elap 0.25 with the defaults, amt is 0.5, giving half width and an offset of 0.5.
			float amt = Mathf.Lerp(0.0f, 1.0f, (elap - bot_t_start) / (bot_t_end - bot_t_start));
			
			line_bot_scale.x = amt;
			line_bot_offset.x = 1f-amt;
			
			line_bottom.transform.localScale = line_bot_scale;
			// This is the copy assigned in InitChild.
			line_bottom.gameObject.renderer.sharedMaterial.SetTextureOffset("_MainTex", line_bot_offset );
		}

		if ( elap >= side_t_start ) {
			// The side line is switched on only once, so its sound plays once per run.
			if ( !lines[LineNumber].gameObject.activeSelf ) {
				lines[LineNumber].gameObject.SetActive(true);
				// Play Sound
				if ( playSound ) {
					GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_DUNGEON_LIST, false, false, 3 );
				}
			}
			// The side line grows only to 0.86, in both its transform scale and its texture
			// tiling.
			float amt = Mathf.Lerp(0.0f, 0.86f, (elap - side_t_start) / (side_t_end - side_t_start));
			
			line_side_tscale.y = line_side_scale.y = amt;

			lines[LineNumber].transform.localScale = line_side_scale;
			mat_lines[LineNumber].SetTextureScale("_MainTex", line_side_tscale);

		}

		if ( elap >= top_t_start ) {
			if ( !line_top.gameObject.activeSelf ) {
				line_top.gameObject.SetActive(true);
			}
			float amt = Mathf.Lerp(0f, 1f, (elap - top_t_start) / (top_t_end - top_t_start));
			
			line_top_tscale.x = line_top_scale.x = amt;
			
			line_top.transform.localScale = line_top_scale;
		
		}
	}
}
