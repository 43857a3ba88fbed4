using UnityEngine;

/// <summary>
/// Counters changes to the sprite offset by moving the object the opposite way, which keeps the
/// illustration in place on screen.
/// </summary>
public class GUIProfileIllustFixer : MonoBehaviour {
	
	private Vector2 m_vOffsetPrev = new Vector2();
	/// <summary>
	/// The starting position is captured once. Later moves are always measured from it and never
	/// accumulate.
	/// </summary>
	private Vector3 m_vInitialPos = new Vector3();
	private Vector2 m_vInitialOffset = new Vector2();
	
	public void Awake() {
		exSprite sf = gameObject.transform.GetComponent<exSprite>();
		if ( sf != null ) {
			m_vOffsetPrev = sf.offset;
			m_vInitialPos = gameObject.transform.localPosition;
			m_vInitialOffset = sf.offset;
		}
	}
	
	
	public void Update() {
		exSprite sf = gameObject.transform.GetComponent<exSprite>();
		if ( sf != null ) {
			Vector2 vNow = sf.offset;
			// The position is rewritten only when the offset changes. With an initial x of 50 and
			// an offset x that has moved by 12 from its start, the result is 38.
			if ( m_vOffsetPrev.x != vNow.x || m_vOffsetPrev.y != vNow.y ) {
				Vector3 vRenew = m_vInitialPos;
				vRenew.x -= vNow.x - m_vInitialOffset.x;
				vRenew.y -= vNow.y - m_vInitialOffset.y;
				gameObject.transform.localPosition = vRenew;
			}
			m_vOffsetPrev = vNow;
		}
	}
}
