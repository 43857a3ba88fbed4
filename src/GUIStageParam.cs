/*
 * Holds one tunable float, bg_size, and no behaviour.
 */
using UnityEngine;
using JsonFx.Json;

public class GUIStageParam : MonoBehaviour
{
	public float bg_size = 2;
}
