/*
 * Holds one party's root object, its monster objects, its data array and its text objects. Every
 * field starts null, and the constructor leaves them that way for the caller to fill.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIViewEndlessPartySetParty {
	public GameObject go = null;
	public List<GameObject> monster = null;
	public GameObject set_all = null;
	public MonsterData[] mdatas = null;
	public GameObject t_hp = null;
	public GameObject t_attack = null;
	public GameObject t_mgk = null;
	public GameObject t_info = null;
	public GUIViewEndlessPartySetParty(){
	}
}
