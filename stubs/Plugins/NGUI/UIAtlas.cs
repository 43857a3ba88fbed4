// Stand-in of the NGUI library: UIAtlas and UIFont, the material holders that sprites and labels read.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial;
}

public class UIFont : MonoBehaviour
{
	public Material material;
}
