/*
 * Every frame, even in edit mode, sets the sprite's color to white and then back.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GUIColorAnimation : MonoBehaviour
{
	private exSprite m_Sprite;

	private void Awake()
	{
		m_Sprite = GetComponent<exSprite>();
	}

	private void Update()
	{
		Color color = m_Sprite.color;
		m_Sprite.color = Color.white;
		m_Sprite.color = color;
	}
}
