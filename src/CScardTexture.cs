/*
 * Start gives each card a texture from monsterMaterial, chosen by that card's show index; the
 * sozai, change and haigo cards may be left unset, but monsterCard is used unchecked.
 */
using UnityEngine;

public class CScardTexture : MonoBehaviour{
	
	
	public GameObject monsterCard;
	public GameObject sozaiCard01;
	public GameObject sozaiCard02;
	public GameObject sozaiCard03;
	public GameObject sozaiCard04;
	public GameObject sozaiCard05;
	public GameObject changeCard;
	public GameObject haigoCard;
	
	public int monsterShow = 5;
	public int sozaiCardShow01 = 1;
	public int sozaiCardShow02 = 2;
	public int sozaiCardShow03 = 3;
	public int sozaiCardShow04 = 4;
	public int sozaiCardShow05 = 6;
	public int changeShow = 4;
	public int haigoShow = 3;
	
	public Texture[] monsterMaterial = new Texture[7];
	
	// Use this for initialization
	void Start () {
		monsterCard.renderer.material.mainTexture = monsterMaterial[monsterShow];
		// The one null check on sozaiCard01 covers all five sozai cards, so if it is set the other
		// four must be too; every show index must lie within monsterMaterial, 0 to 6 at the
		// default length of 7.
		if(sozaiCard01!=null) {
			sozaiCard01.renderer.material.mainTexture = monsterMaterial[sozaiCardShow01];
			sozaiCard02.renderer.material.mainTexture = monsterMaterial[sozaiCardShow02];
			sozaiCard03.renderer.material.mainTexture = monsterMaterial[sozaiCardShow03];
			sozaiCard04.renderer.material.mainTexture = monsterMaterial[sozaiCardShow04];
			sozaiCard05.renderer.material.mainTexture = monsterMaterial[sozaiCardShow05];
		}
		if(changeCard!=null) {
			changeCard.renderer.material.mainTexture = monsterMaterial[changeShow];
		}
		if(haigoCard != null) {
			haigoCard.renderer.material.mainTexture = monsterMaterial[haigoShow];
		}
	}
}
