using UnityEngine;

/// <summary>
/// SsSprite loop MonoBehaviour.
/// </summary>
public class SsSpriteLoop : MonoBehaviour
{
	
	[SerializeField]private float LoopPointFrame;
	protected SsSprite ssSprite;
	
	private void Start()
	{
		ssSprite = GetComponent<SsSprite>();
	}
	
	private void Update()
	{
		// When the last frame is reached, play jumps back to LoopPointFrame rather than frame 0.
		if ( ssSprite.EndFrame <= ssSprite.AnimFrame )
		{
			ssSprite.AnimFrame = LoopPointFrame;
		}
	}
	
}


/// <summary>
/// SsSprite utility class.
/// </summary>
public class SsUtil :GameBehaviour
{
	public static Texture2D GetImageListTexture( SsAnimation anime , string texName ){
		
		for ( int i = 0; i < anime.ImageList.Length ; i++)
		{
			// Matched by texture name; the first match wins and null means no match.
			if ( anime.ImageList[ i ].texture.name == texName )
			{
				return anime.ImageList[ i ].texture;
			}
		}
		return null;
	}

	/// <summary>
	/// Change the texture.
	/// </summary>
	/// <param name='sssp'>
	/// Sssp.
	/// </param>
	/// <param name='matName'>
	/// Mat name.
	/// </param>
	/// <param name='texName'>
	/// Tex name.
	/// </param>
	public static void ChangeTextureConnotation(SsSprite sssp , string matName , string texName ){
		SsPart[] parts = sssp.GetParts();

		foreach ( SsPart p in parts )
		{
			UnityEngine.Material mat = p.GetMaterial();

			// Only the first part whose material has this name is changed.
			if ( mat != null  && mat.name == matName ){
				Texture2D tex=GetImageListTexture(sssp.Animation , texName);
				if ( tex == null ){
					Debug.LogError("not imagelist texture:" + texName );
					// A missing texture leaves the material as it was.
					return ;
				}

				mat.mainTexture = tex;
				return;
			}
		}
		return;
	}
	
	/// <summary>
	/// Change the texture.
	/// </summary>
	/// <param name='sssp'>
	/// Sssp.
	/// </param>
	/// <param name='matName'>
	/// Mat name.
	/// </param>
	/// <param name='texName'>
	/// Tex name.
	/// </param>
	public static void ChangeTexture(SsSprite sssp , string matName , string texName ){
		SsPart[] parts = sssp.GetParts();

		foreach ( SsPart p in parts )
		{
			UnityEngine.Material mat = p.GetMaterial();

			if ( mat != null  && mat.name == matName ){
				// Unlike ChangeTextureConnotation, a failed load sets the texture to null.
				Texture2D tex = Resources.Load( texName ) as Texture2D;
				mat.mainTexture = tex;
				return;
			}
		}
		return;
	}
}
