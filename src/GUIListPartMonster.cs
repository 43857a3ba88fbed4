/*
 * Drives one monster tile in a list. Property setters take monster state and stats, pick sprites
 * from two atlases, and switch child icons and a bottom text on or off. Numeric stats are
 * formatted into a text table indexed by eDownTextType, and the show* setters copy one entry into
 * m_DownText while bit masks track which bottom and left-down items are requested. Several flags
 * share the top, centre and left-up icon slots, so Update cycles a static, screen-wide list of
 * IconFlashMode values, rebuilt by the SetIconFlashType_* methods, and each tile flashes the icons
 * whose per-slot switch is set. Holding the tile past a delay opens the monster's information
 * screen or dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIListPartMonster : GUIListPart
{
	public bool disableInformation
	{
		get{return disableInformation_;}
		set{ disableInformation_ = value; }
	}

	public bool showAlbumInformation
	{
		get{return showAlbumInformation_;}
		set{ showAlbumInformation_ = value; }
	}

	/// <summary>
	/// Writes the id into the bottom text as "id" plus six zero-padded digits, so 42 becomes
	/// "id000042". It writes m_DownText directly and leaves the bottom flag mask alone, so a later
	/// show* call overwrites it.
	/// </summary>
	public int uniqueID
	{
		get{ return uniqueID_; }
		set
		{
			if (value != uniqueID_)
			{
				uniqueID_ = value;
				if (null != m_DownText) {
					m_DownText.text = "id" + uniqueID_.ToString ("d6");
				}
			}
		}
	}
	
	/// <summary>
	/// Stores the tag in its text slot and shows or hides it through ReferenceShowDown. Only the
	/// exact empty string hides it; any other value, null included, takes the show path. An
	/// unchanged value does nothing.
	/// </summary>
	public string text
	{
		get{ return text_; }
		set
		{
			if (value != text_)
			{
				text_ = value;
				Debug.LogWarning (  "text = " + value );
				m_ShowDownText [ ( int )eDownTextType.TAG_TEXT ] = text;
				if( string.Empty == text_ ) {
					ReferenceShowDown(
						false ,
						eDownIconType.TAG_TEXT ,
						eDownTextType.TAG_TEXT );
				} else {
					ReferenceShowDown (
						true,
						eDownIconType.TAG_TEXT,
						eDownTextType.TAG_TEXT );
				}
			}
		}
	}
	
	/// <summary>
	/// Reads and writes the colour of m_DownText directly, so m_DownText must be assigned before
	/// either accessor is used.
	/// </summary>
	public Color textColor
	{
		get{ return m_DownText.color; }
		set { 
			if( value != m_DownText.color ) {
				m_DownText.color = value;
			}
		}
	}
	
	/// <summary>
	/// The sprite is set only when the flag turns on. The left-up icon is not activated here;
	/// UpdateIcon activates it when New is the current entry of iconFlashModeS and this switch is
	/// set.
	/// </summary>
	public bool newMonster
	{
		get{return newMonster_;}
		set {
			if (value != newMonster_)
			{
				newMonster_ = value;
				if( value ) {
					m_LeftUpIcon.SetSprite( m_CommonAtlas , 170 , false );
				}
				m_FlashSwitchsLeftUp[ ( int )IconFlashMode.New ] = value;
			}
		}
	}
	
	/// <summary>
	/// Stores the label in the SAME_SKILL text slot and arms the bottom-slot switch. UpdateIcon
	/// then toggles the visibility of m_DownText during the SameSkill flash phase; this setter does
	/// not.
	/// </summary>
	public bool sameSkill
	{
		get{return sameSkill_;}
		set {
			if (value != sameSkill_)
			{
				sameSkill_ = value;
				if( value ) {
					m_ShowDownText[ ( int )eDownTextType.SAME_SKILL ] = "スキル別";
				}
				m_FlashSwitchsDown[ ( int )IconFlashMode.SameSkill ] = value;
			}
		}
	}
	
	public bool recoverSkill
	{
		get{return recoverSkill_;}
		set {
			if (value != recoverSkill_)
			{
				recoverSkill_ = value;
				if( value ) {
					m_ShowDownText[ ( int )eDownTextType.RECOVER_SKILL ] = "回復系";
				}
				m_FlashSwitchsDown[ ( int )IconFlashMode.RecoverSkill ] = value;
			}
		}
	}
	
	/// <summary>
	/// Like the other top-slot flags, this records its flash switch and shows or hides m_UpIcon at
	/// once through IconActive. Many flags share m_UpIcon, so clearing any one of them hides the
	/// slot, and the sprite on screen comes from whichever flag was turned on last.
	/// </summary>
	public bool trgSkillEvolve
	{
		get{return trgSkillEvolve_;}
		set {
			if (value != trgSkillEvolve_)
			{
				trgSkillEvolve_ = value;
				m_FlashSwitchsUp[ ( int )IconFlashMode.TrgSkillEvolve ] = value;
				IconActive(m_UpIcon, value, m_MonsterIconInfoAtlas, 18);
			}
		}
	}
	
	public bool evolveMax
	{
		get{return evolveMax_;}
		set {
			if (value != evolveMax_)
			{
				evolveMax_ = value;
				m_FlashSwitchsUp[ ( int )IconFlashMode.EvolveMax ] = value;
				IconActive(m_UpIcon, value, m_MonsterIconInfoAtlas, 3);
			}
		}
	}
	
	public bool enhanceMax
	{
		get{return enhanceMax_;}
		set {
			if (value != enhanceMax_)
			{
				enhanceMax_ = value;
				m_FlashSwitchsUp[ ( int )IconFlashMode.EnhanceMax ] = value;
				IconActive(m_UpIcon, value, m_MonsterIconInfoAtlas, 2);
			}
		}
	}

	/// <summary>
	/// Uses the centre slot, which it shares with the colosseum party flags below and with
	/// unknownMonster.
	/// </summary>
	public bool nikotamaDisable
	{
		get{return nikotamaDisable_;}
		set {
			if (value != nikotamaDisable_)
			{
				nikotamaDisable_ = value;
				m_FlashSwitchsCenter[ ( int )IconFlashMode.NikotamaDis ] = value;
				IconActive(m_CenterIcon, value, m_MonsterIconInfoAtlas, 8);
			}
		}
	}
	
	/// <summary>
	/// While this flag is set, UpdateIcon returns early, so flashing does not hide the centre icon
	/// set here.
	/// </summary>
	public bool unknownMonster
	{
		get{return unknownMonster_;}
		set {
			if (value != unknownMonster_)
			{
				unknownMonster_ = value;
				if( value ) {
					m_CenterIcon.SetSprite( m_CommonAtlas , 180 , false );
				}
				m_CenterIcon.gameObject.SetActive(value);
			}
		}
	}
	
	/// <summary>
	/// Only toggles the centre text. Like unknownMonster, it also makes UpdateIcon skip all
	/// flashing for this tile.
	/// </summary>
	public bool kakuseiMonster
	{
		get{return kakuseiMonster_;}
		set {
			if (value != kakuseiMonster_)
			{
				kakuseiMonster_ = value;
				m_CenterText.gameObject.SetActive( value );
			}
		}
	}
	
	/// <summary>
	/// Shows the leader slot at once and arms the Leader mode on it. UpdateIcon later toggles the
	/// slot when Leader is the current flash mode.
	/// </summary>
	public bool lockMonster
	{
		get{return lockMonster_;}
		set {
			if (value != lockMonster_)
			{
				lockMonster_ = value;
				if( value ) {
					m_LeftUpLeaderIcon.SetSprite( m_MonsterIconInfoAtlas , 9 , false );
				}
				m_FlashSwitchsLeftUpLeader[ ( int )IconFlashMode.Leader ] = value;
				m_LeftUpLeaderIcon.gameObject.SetActive(value);
			}
		}
	}
	
	public bool sellMonster
	{
		get{return sellMonster_;}
		set {
			if (value != sellMonster_)
			{
				sellMonster_ = value;
				m_FlashSwitchsUp[ ( int )IconFlashMode.Sell ] = value;
				IconActive(m_UpIcon, value, m_MonsterIconInfoAtlas, 0);
			}
		}
	}
	
	public bool mplusMonster
	{
		get{return mplusMonster_;}
		set {
			if (value != mplusMonster_)
			{
				mplusMonster_ = value;
				m_FlashSwitchsUp[ ( int )IconFlashMode.M_Plus ] = value;
				IconActive(m_UpIcon, value, m_MonsterIconInfoAtlas, 13);
			}
		}
	}
	
	/// <summary>
	/// The favourite icon is optional; when it is not assigned, only the flag is stored.
	/// </summary>
	public bool favoriteMonster
	{
		get{return favoriteMonster_;}
		set {
			if (value != favoriteMonster_)
			{
				favoriteMonster_ = value;
				if(null != m_FavoriteIcon ) {
					IconActive(m_FavoriteIcon, value, m_MonsterIconInfoAtlas, 4);
				}
			}
		}
	}
	
	public bool nikotamaMonster
	{
		get{return nikotamaMonster_;}
		set {
			if (value != nikotamaMonster_)
			{
				nikotamaMonster_ = value;
				if( value ) {
					m_RightUpIcon.SetSprite( m_CommonAtlas , 344 , false );
				}
				m_RightUpIcon.gameObject.SetActive(value);
			}
		}
	}
	
	/// <summary>
	/// Only toggles whether m_UpIcon is active, keeping whatever sprite the slot last received.
	/// </summary>
	public bool inPartyMonster
	{
		get{return inPartyMonster_;}
		set {
			if (value != inPartyMonster_)
			{
				inPartyMonster_ = value;
				m_UpIcon.gameObject.SetActive(value);
			}
		}
	}
	
	public bool partyMonster
	{
		get{return partyMonster_;}
		set {
			if (value != partyMonster_)
			{
				partyMonster_ = value;
				m_FlashSwitchsUp[ ( int )IconFlashMode.Party ] = value;
				IconActive(m_UpIcon, value, m_MonsterIconInfoAtlas, 17);	
			}
		}
	}
	
	public bool partyEndlessMonster
	{
		get { return partyEndlessMonster_; }
		set {
			if (value != partyEndlessMonster_) {
				partyEndlessMonster_ = value;
				m_FlashSwitchsUp[ ( int )IconFlashMode.PartyEndless ] = value;
				IconActive (m_UpIcon, value, m_MonsterIconInfoAtlas, 1);	
			}
		}
	}
	
	public bool partyAtackMonster
	{
		get { return partyAtackMonster_; }
		set {
			if (value != partyAtackMonster_) {
				partyAtackMonster_ = value;
				m_FlashSwitchsCenter[ ( int )IconFlashMode.PartyAtack ] = value;
				IconActive (m_CenterIcon, value, m_MonsterIconInfoAtlas, 14);	
			}
		}
	}

	public bool partyDefenceMonster
	{
		get { return partyDefenceMonster_; }
		set {
			if (value != partyDefenceMonster_) {
				partyDefenceMonster_ = value;
				m_FlashSwitchsCenter[ ( int )IconFlashMode.PartyDefence ] = value;
				IconActive (m_CenterIcon, value, m_MonsterIconInfoAtlas, 16);	
			}
		}
	}

	public bool partyColossMonster
	{
		get { return partyColossMonster_; }
		set {
			if (value != partyColossMonster_) {
				partyColossMonster_ = value;
				m_FlashSwitchsCenter[ ( int )IconFlashMode.PartyColoss ] = value;
				IconActive (m_CenterIcon, value, m_MonsterIconInfoAtlas, 15);	
			}
		}
	}
	
	public bool evolutionMaterialMonster
	{
		get{return evolutionMaterialMonster_;}
		set {
			if (value != evolutionMaterialMonster_)
			{
				evolutionMaterialMonster_ = value;
				m_FlashSwitchsUp[ ( int )IconFlashMode.Evolution ] = value;
				IconActive(m_UpIcon, value, m_MonsterIconInfoAtlas, 10);
			}
		}
	}
	
	public bool skillMaterialMonster
	{
		get{return skillMaterialMonster_;}
		set {
			if (value != skillMaterialMonster_)
			{
				skillMaterialMonster_ = value;
				m_FlashSwitchsUp[ ( int )IconFlashMode.SKEvolution ] = value;
				IconActive(m_UpIcon, value, m_MonsterIconInfoAtlas, 11);
			}
		}
	}
	
	public bool tribeEvolutionMaterialMonster
	{
		get{return tribeEvolutionMaterialMonster_;}
		set {
			if (value != tribeEvolutionMaterialMonster_)
			{
				tribeEvolutionMaterialMonster_ = value;
				m_FlashSwitchsUp[ ( int )IconFlashMode.TEvolution ] = value;
				IconActive(m_UpIcon, value, m_MonsterIconInfoAtlas, 12);
			}
		}
	}
	
	public bool confirmationMaterialMonster
	{
		get{return confirmationMaterialMonster_;}
		set {
			if (value != confirmationMaterialMonster_)
			{
				confirmationMaterialMonster_ = value;
				m_FlashSwitchsUp[ ( int )IconFlashMode.Confirmation ] = value;
				IconActive(m_UpIcon, value, m_MonsterIconInfoAtlas, 6);
			}
		}
	}

	public bool intendMonster
	{
		get{return intendMonster_;}
		set {
			if (value != intendMonster_)
			{
				intendMonster_ = value;
				m_FlashSwitchsUp[ ( int )IconFlashMode.Intend ] = value;
				IconActive(m_UpIcon, value, m_CommonAtlas, 305);
			}
		}
	}
	
	public bool intendIconMonster
	{
		get{return intendIconMonster_;}
		set {
			if (value != intendIconMonster_)
			{
				intendIconMonster_ = value;
			}
		}
	}
	
	public bool evolutionMonster
	{
		get{return evolutionMonster_;}
		set {
			if (value != evolutionMonster_)
			{
				evolutionMonster_ = value;
				m_FlashSwitchsUp[ ( int )IconFlashMode.CanEvolve ] = value;
				IconActive(m_UpIcon, value, m_MonsterIconInfoAtlas, 5);
			}
		}
	}

	public bool inuseMonster
	{
		get{return inuseMonster_;}
		set {
			if (value != inuseMonster_)
			{
				inuseMonster_ = value;
			}
		}
	}
	/// <summary>
	/// Shows or hides the optional USE_ICON. numberSelect drives this flag: a non-negative number
	/// turns it on and a negative one turns it off.
	/// </summary>
	public bool useMonster
	{
		get{return useMonster_;}
		set {
			if (value != useMonster_)
			{
				useMonster_ = value;
				if( null != USE_ICON ) {
					USE_ICON.gameObject.SetActive( value );
				}
			}
		}
	}

	/// <summary>
	/// Unlike the stat setters, the show* setters have no equality check. Each call re-applies the
	/// masks and, when turning on, copies the current attack text into m_DownText again. Set attack
	/// before this, because a later attack change updates only the text slot, not the visible text.
	/// </summary>
	public bool showATTACK
	{
		get{ return showATTACK_; }
		set{
			showATTACK_ = value;
			if( value ) {
				m_LeftDownIcon.SetSprite( m_CommonAtlas , 289 , false );
			}
			ReferenceShowLeftDown( value , eLeftDownIconType.ATTACK );
			ReferenceShowDown(
				value,
				eDownIconType.ATTACK_NUM,
				eDownTextType.ATTACK_NUM );
		}
	}

	public bool showSKILL
	{
		get{ return showSKILL_; }
		set{
			showSKILL_ = value;
			if( value ) {
				m_LeftDownIcon.SetSprite( m_CommonAtlas , 289 , false );
			}
			ReferenceShowLeftDown( value , eLeftDownIconType.SKILL );
			ReferenceShowDown(
				value,
				eDownIconType.SKILL_NUM,
				eDownTextType.SKILL_NUM );
		}
	}
	
	public bool showCOST
	{
		get{ return showCOST_; }
		set{
			showCOST_ = value;
			if( value ) {
				m_LeftDownIcon.SetSprite( m_CommonAtlas , 290 , false );
			}
			ReferenceShowLeftDown( value , eLeftDownIconType.COST );
			ReferenceShowDown(
				value,
				eDownIconType.COST_NUM,
				eDownTextType.COST_NUM );
		}
	}
	
	public bool showHP
	{
		get{ return showHP_; }
		set{
			showHP_ = value;
			if( value ) {
				m_LeftDownIcon.SetSprite( m_CommonAtlas , 291 , false );
			}
			ReferenceShowLeftDown( value , eLeftDownIconType.HP );
			ReferenceShowDown(
				value,
				eDownIconType.HP_NUM,
				eDownTextType.HP_NUM );
		}
	}
	
	public bool showLEVEL
	{
		get{ return showLEVEL_; }
		set{
			showLEVEL_ = value;
			if( value ) {
				m_LeftDownIcon.SetSprite( m_CommonAtlas , 167 , false );
			}
			
			ReferenceShowLeftDown( value , eLeftDownIconType.LEVEL );
			ReferenceShowDown(
				value,
				eDownIconType.LEVEL_NUM,
				eDownTextType.LEVEL_NUM );
		}
	}
	
	/// <summary>
	/// The "MAX" string is stored after ReferenceShowDown has copied the slot. The text copied on a
	/// given call is therefore what the slot held before that call: empty on the first call after
	/// Awake, "MAX" on later ones.
	/// </summary>
	public bool showLEVELMAX
	{
		get{ return showLEVELMAX_; }
		set{
			showLEVELMAX_ = value;
			if( value ) {
				m_LeftDownIcon.SetSprite( m_CommonAtlas , 167 , false );
			}
			
			ReferenceShowLeftDown( value , eLeftDownIconType.LEVELMAX );
			ReferenceShowDown(
				value,
				eDownIconType.LEVEL_MAX ,
				eDownTextType.LEVEL_MAX );
			m_ShowDownText [ ( int )eDownTextType.LEVEL_MAX ] = "MAX";
		}
	}
	
	public bool showMP
	{
		get{ return showMP_; }
		set{
			showMP_ = value;
			if( value ) {
				m_LeftDownIcon.SetSprite( m_CommonAtlas , 292 , false );
			}
			ReferenceShowLeftDown( value , eLeftDownIconType.MP );
			ReferenceShowDown(
				value,
				eDownIconType.MP_NUM,
				eDownTextType.MP_NUM );
		}
	}
	
	public bool showPRICE
	{
		get{ return showPRICE_; }
		set{
			showPRICE_ = value;
			if( value ) {
				m_LeftDownIcon.SetSprite( m_CommonAtlas , 155 , false );
			}
			ReferenceShowLeftDown( value , eLeftDownIconType.PRICE );
			ReferenceShowDown(
				value,
				eDownIconType.PRICE_NUM,
				eDownTextType.PRICE_NUM );
		}
	}

	/// <summary>
	/// Reads plus, so set plus first. With plus at 0 the right icon is hidden whatever the value;
	/// otherwise it follows the value. The plus number itself is in m_RightText, which this setter
	/// does not toggle.
	/// </summary>
	public bool showPLUS
	{
		get{ return showPLUS_; }
		set{
			showPLUS_ = value;
			if( null != m_RightIcon ) {
				if( plus == 0 ) {
					m_RightIcon.gameObject.SetActive( false );
				} else {
					m_RightIcon.SetSprite( m_MonsterIconInfoAtlas , 19 , false );
					m_RightIcon.gameObject.SetActive( value );
				}
			}
		}
	}
	/// <summary>
	/// Moves the right icon within its parent's space, replacing x and y but keeping z. plusScale
	/// below does the same for scale. Both need m_RightIcon to be assigned.
	/// </summary>
	public void plusPos(Vector2 v2)
	{
		Vector3 v = m_RightIcon.gameObject.transform.localPosition;
		v.x = v2.x;
		v.y = v2.y;
		m_RightIcon.gameObject.transform.localPosition = v;
	}
	
	public void plusScale(Vector2 v2)
	{
		Vector3 v = m_RightIcon.gameObject.transform.localScale;
		v.x = v2.x;
		v.y = v2.y;
		m_RightIcon.gameObject.transform.localScale = v;
	}
	
	/// <summary>
	/// Depends on m_RaceData, which the race setter fills, so set race first; without race data the
	/// call only stores the flag. The race's own bit in eLeftDownIconType keeps the shared
	/// left-down icon visible, and no bottom text is added.
	/// </summary>
	public bool showRACE
	{
		get{ return showRACE_; }
		set{
			showRACE_ = value;
			if( null != m_RaceData ) {
				if( value ) {
					m_LeftDownIcon.SetSprite(
						m_RaceData.atlasSource ,
						m_RaceData.atlasIndex ,
						false );
				}
				ReferenceShowLeftDown( value , m_RaceData.iconType );
			}
		}
	}
	
	/// <summary>
	/// Uses the PARITY bit and the PARITY_NUM text slot, which the rarity setter fills.
	/// </summary>
	public bool showRARITY
	{
		get{ return showRARITY_; }
		set{
			showRARITY_ = value;
			if( value ) {
				m_LeftDownIcon.SetSprite( m_CommonAtlas , 296 , false );
			}
			ReferenceShowLeftDown( value , eLeftDownIconType.PARITY );
			ReferenceShowDown(
				value,
				eDownIconType.PARITY_NUM,
				eDownTextType.PARITY_NUM );
		}
	}

	/// <summary>
	/// Only refreshes the text slot; the shown bottom text changes when showATTACK is next set to
	/// true. The backing field starts at -1, so assigning 0 to a fresh tile still writes "0".
	/// </summary>
	public int attack
	{
		get{ return attack_; }
		set {
			if (value != attack_)
			{
				attack_ = value;
				m_ShowDownText[ ( int )eDownTextType.ATTACK_NUM ] = attack_.ToString();
			}
		}
	}

	/// <summary>
	/// Maps codes 1 to 10 to fixed labels in the SKILL_NUM slot. Every other value, including 0 and
	/// negatives, gets the default label. As with attack, the new label reaches the screen only on
	/// the next showSKILL = true.
	/// </summary>
	public int skill
	{
		get{ return skill_; }
		set {
			if (value != skill_)
			{
				skill_ = value;
				switch( skill_ )
				{
				case 1:
					m_ShowDownText[ ( int )eDownTextType.SKILL_NUM ] = "単体攻撃";
					break;
				case 2:
					m_ShowDownText[ ( int )eDownTextType.SKILL_NUM ] = "全体攻撃";
					break;
				case 3:
					m_ShowDownText[ ( int )eDownTextType.SKILL_NUM ] = "単攻＆回復";
					break;
				case 4:
					m_ShowDownText[ ( int )eDownTextType.SKILL_NUM ] = "全攻＆回復";
					break;
				case 5:
					m_ShowDownText[ ( int )eDownTextType.SKILL_NUM ] = "HP回復";
					break;
				case 6:
					m_ShowDownText[ ( int )eDownTextType.SKILL_NUM ] = "ガード";
					break;
				case 7:
					m_ShowDownText[ ( int )eDownTextType.SKILL_NUM ] = "パズル変化";
					break;
				case 8:
					m_ShowDownText[ ( int )eDownTextType.SKILL_NUM ] = "時間短縮";
					break;
				case 9:
					m_ShowDownText[ ( int )eDownTextType.SKILL_NUM ] = "パワーUP";
					break;
				case 10:
					m_ShowDownText[ ( int )eDownTextType.SKILL_NUM ] = "敵弱体化";
					break;
				default:
					m_ShowDownText[ ( int )eDownTextType.SKILL_NUM ] = "なし";
					break;
				}
			}
		}
	}

	public int cost
	{
		get{ return cost_; }
		set {
			if (value != cost_)
			{
				cost_ = value;
				m_ShowDownText[ ( int )eDownTextType.COST_NUM ] = cost_.ToString();
			}
		}
	}

	public int hp
	{
		get{ return hp_; }
		set {
			if (value != hp_)
			{
				hp_ = value;
				m_ShowDownText[ ( int )eDownTextType.HP_NUM ] = hp_.ToString();
			}
		}
	}

	public int level
	{
		get{ return level_; }
		set {
			if (value != level_)
			{
				level_ = value;
				m_ShowDownText[ ( int )eDownTextType.LEVEL_NUM ] = level_.ToString();
			}
		}
	}

	public int mp
	{
		get{ return mp_; }
		set {
			if (value != mp_)
			{
				mp_ = value;
				m_ShowDownText[ ( int )eDownTextType.MP_NUM ] = mp_.ToString();
			}
		}
	}

	public int price
	{
		get{ return price_; }
		set {
			if (value != price_)
			{
				price_ = value;
				m_ShowDownText[ ( int )eDownTextType.PRICE_NUM ] = price_.ToString();
			}
		}
	}

	/// <summary>
	/// Writes "+" and the number into the optional m_RightText, so 3 gives "+3". showPLUS reads
	/// this value to decide whether the right icon appears.
	/// </summary>
	public int plus
	{
		get{ return plus_; }
		set {
			if (value != plus_)
			{
				plus_ = value;
				if( null != m_RightText ) {
					m_RightText.text = "+" + plus_.ToString();
				}
			}
		}
	}

	/// <summary>
	/// Builds the lookup table on each change and accepts only indices 1 to 13; entries 0 and 1 are
	/// identical. Race 0, negatives and values of 14 or more leave m_RaceData as it was. Race 2
	/// selects the RACE01 entry, and race 13 selects the last entry, taken from
	/// m_MonsterIconInfoAtlas with the RACE12 bit.
	/// </summary>
	public int race
	{
		get{ return race_; }
		set {
			if (value != race_)
			{
				race_ = value;
				IconAtlasData[] raceTable = new IconAtlasData[] {
					new IconAtlasData( m_CommonAtlas , 341 , eLeftDownIconType.RACE00 ),
					new IconAtlasData( m_CommonAtlas , 341 , eLeftDownIconType.RACE00 ),
					new IconAtlasData( m_CommonAtlas , 340 , eLeftDownIconType.RACE01 ),
					new IconAtlasData( m_CommonAtlas , 342 , eLeftDownIconType.RACE02 ),
					new IconAtlasData( m_CommonAtlas , 338 , eLeftDownIconType.RACE03 ),
					new IconAtlasData( m_CommonAtlas , 348 , eLeftDownIconType.RACE04 ),
					new IconAtlasData( m_CommonAtlas , 339 , eLeftDownIconType.RACE05 ),
					new IconAtlasData( m_CommonAtlas , 346 , eLeftDownIconType.RACE06 ),
					new IconAtlasData( m_CommonAtlas , 345 , eLeftDownIconType.RACE07 ),
					new IconAtlasData( m_CommonAtlas , 343 , eLeftDownIconType.RACE08 ),
					new IconAtlasData( m_CommonAtlas , 347 , eLeftDownIconType.RACE09 ),
					new IconAtlasData( m_CommonAtlas , 343 , eLeftDownIconType.RACE10 ),
					new IconAtlasData( m_CommonAtlas , 343 , eLeftDownIconType.RACE11 ),
					new IconAtlasData( m_MonsterIconInfoAtlas , 7 , eLeftDownIconType.RACE12 ),
				};
				if( race_ > 0 && race_ < raceTable.Length ) {
					m_RaceData = raceTable[ race_ ];
				}
			}
		}
	}

	public int rarity
	{
		get{ return rarity_; }
		set {
			if (value != rarity_)
			{
				rarity_ = value;
				m_ShowDownText[ ( int )eDownTextType.PARITY_NUM ] = rarity_.ToString();
			}
		}
	}

	/// <summary>
	/// Rebuilds the number badge under NUMBER_LOCATOR by removing the existing children. For a
	/// non-negative value it then places a copy of the first MonsterManager.numberIcon template at
	/// the locator's origin, with its "NUMBER" child showing the value. useMonster becomes true for
	/// any non-negative value, even when no badge could be built.
	/// </summary>
	public int numberSelect
	{
		get{ return numberSelect_; }
		set {
			if (value != numberSelect_)
			{
				numberSelect_ = value;
				if( null != NUMBER_LOCATOR ) {
					foreach( Transform child in NUMBER_LOCATOR ) {
						// Destroy takes effect at the end of the frame, so the child is detached
						// first and no longer counts as a child of the locator in the meantime.
						child.parent = null;
						Destroy( child.gameObject );
					}
				}
				if( numberSelect_ < 0 ) {
					useMonster = false;
				} else {
					if( null != NUMBER_LOCATOR && MonsterManager.numberIcon.Count > 0 ) {
						GameObject numberIcon = Instantiate( MonsterManager.numberIcon[ 0 ] ) as GameObject;
						foreach( Transform child in numberIcon.transform ) {
							if( child.name == "NUMBER" ) {
								child.gameObject.GetComponent<exSpriteFont>().text = numberSelect_.ToString();
							}
						}
						numberIcon.transform.parent = NUMBER_LOCATOR;
						numberIcon.transform.localPosition = Vector3.zero;
						numberIcon.transform.localScale = Vector3.one;
						numberIcon.SetActive( true );
					}
					useMonster = true;
				}
			}
		}
	}

	/// <summary>
	/// Serialized backing stores for the properties above. The setters compare against these
	/// values, so editing the fields directly skips the icon and text updates.
	/// </summary>
	[SerializeField]
	private	bool	disableInformation_;

	[SerializeField]
	private	bool	showAlbumInformation_;
	
	[SerializeField]
	private	int	uniqueID_;
	
	[SerializeField]
	private	string	text_;
	
	[SerializeField]
	private	bool	newMonster_;
	
	[SerializeField]
	private	bool	sameSkill_;
	
	[SerializeField]
	private	bool	recoverSkill_;
	
	[SerializeField]
	private	bool	trgSkillEvolve_;
	
	[SerializeField]
	private	bool	evolveMax_;
	
	[SerializeField]
	private	bool	enhanceMax_;
	
	[SerializeField]
	private	bool	nikotamaDisable_;
	
	[SerializeField]
	private	bool	unknownMonster_;
	
	[SerializeField]
	private	bool	kakuseiMonster_;
	
	[SerializeField]
	private	bool	lockMonster_;
	
	[SerializeField]
	private	bool	sellMonster_;
	
	[SerializeField]
	private	bool	mplusMonster_;
	
	[SerializeField]
	private	bool	favoriteMonster_;
	
	[SerializeField]
	private	bool	nikotamaMonster_;

	[SerializeField]
	private	bool	inPartyMonster_;
	
	[SerializeField]
	private	bool	partyMonster_ = false;

	[SerializeField]
	private	bool	partyEndlessMonster_ = false;
	
	[SerializeField]
	private	bool	partyAtackMonster_ = false;
	
	[SerializeField]
	private	bool	partyDefenceMonster_ = false;
	
	[SerializeField]
	private	bool	partyColossMonster_ = false;
	
	[SerializeField]
	private	bool	evolutionMaterialMonster_ = false;

	[SerializeField]
	private	bool	skillMaterialMonster_ = false;

	[SerializeField]
	private	bool	tribeEvolutionMaterialMonster_ = false;

	[SerializeField]
	private	bool	confirmationMaterialMonster_ = false;

	[SerializeField]
	private	bool	intendMonster_ = false;

	[SerializeField]
	private	bool	intendIconMonster_ = false;

	[SerializeField]
	private	bool	evolutionMonster_ = false;
	
	[SerializeField]
	private	bool	inuseMonster_ = false;
	
	[SerializeField]
	private	bool	useMonster_ = false;

	[SerializeField]
	private	bool	showATTACK_ = false;

	[SerializeField]
	private	bool	showSKILL_ = false;

	[SerializeField]
	private	bool	showCOST_ = false;

	[SerializeField]
	private	bool	showHP_ = false;

	[SerializeField]
	private	bool	showLEVEL_ = false;

	[SerializeField]
	private	bool	showLEVELMAX_ = false;

	[SerializeField]
	private	bool	showMP_ = false;

	[SerializeField]
	private	bool	showPRICE_ = false;

	[SerializeField]
	private	bool	showPLUS_ = false;
	
	[SerializeField]
	private	bool	showRACE_ = false;

	[SerializeField]
	private	bool	showRARITY_ = false;

	/// <summary>
	/// Stat fields start at -1, so the first real value, including 0, counts as a change and fills
	/// its text slot. plus starts at 0, the value at which showPLUS hides the right icon.
	/// </summary>
	[SerializeField]
	private	int	attack_ = -1;
	
	[SerializeField]
	private	int	skill_ = -1;
	
	[SerializeField]
	private	int	cost_ = -1;
	
	[SerializeField]
	private	int	hp_ = -1;
	
	[SerializeField]
	private	int	level_ = -1;
	
	[SerializeField]
	private	int	mp_ = -1;
	
	[SerializeField]
	private	int	price_ = -1;
	
	[SerializeField]
	private	int	plus_ = 0;
	
	[SerializeField]
	private	int	race_ = -1;
	
	[SerializeField]
	private	int	rarity_ = -1;
	
	/// <summary>
	/// Starts at -1, the no-number state, so the -1 that ClearMonsterData assigns on a fresh tile
	/// does nothing.
	/// </summary>
	[SerializeField]
	private	int	numberSelect_ = -1;


// アイコン点滅用■
	public enum IconFlashMode
	{
		/// <summary>
		/// These values index the m_FlashSwitchs* arrays and name the entries in iconFlashModeS.
		/// AllMode (22) is the array length and so is not a valid index itself.
		/// </summary>
		Party			= 0 ,
		PartyEndless	= 1 ,
		PartyAtack		= 2 ,
		PartyDefence	= 3 ,
		PartyColoss		= 4 ,
		Confirmation	= 5 ,
		CanEvolve		= 6 ,
		Evolution		= 7	,
		SKEvolution		= 8 ,
		TEvolution		= 9 ,
		Leader			= 10 ,
		Sell			= 11 ,
		M_Plus			= 12 ,
		FavoriteLock	= 13 ,
		New				= 14 ,
		SameSkill		= 15 ,
		RecoverSkill	= 16 ,
		TrgSkillEvolve	= 17 ,
		EvolveMax		= 18 ,
		EnhanceMax		= 19 ,
		NikotamaDis		= 20 ,
		Intend			= 21 ,
		AllMode			= 22 ,
	}

//■アイコン点滅を時間で切り替えるver用
	private static IconFlashMode 	iconFlashMode_ = 0;
	public static IconFlashMode 	iconFlashMode
	{
		get{ return iconFlashMode_; }
		set{ iconFlashMode_ = value; }
	}
	/// <summary>
	/// Static, so every tile shares one list. The SetIconFlashType_* methods rebuild it for a
	/// screen, and each tile's Update steps through it with its own nowIconNum. A null or empty
	/// list stops flashing.
	/// </summary>
	private static List< IconFlashMode >	iconFlashModeS_;
	public static List< IconFlashMode >	iconFlashModeS
	{
		get{ return iconFlashModeS_; }
		set{ iconFlashModeS_ = value; }
	}
	/// <summary>
	/// Each SetIconFlashType_* method creates the shared list if it is missing and clears it before
	/// adding modes, so only the latest call's modes apply. This one flashes only Party.
	/// </summary>
	public static void SetIconFlashType_MONSETR_LIST()
	{
		if( null == iconFlashModeS )
		{
			iconFlashModeS = new List< IconFlashMode >();
		}
		
		iconFlashModeS.Clear( );
		iconFlashModeS.Add( IconFlashMode.Party );
	}
	
	/// <summary>
	/// Adds Party when MonsterManager's check passes for the party chosen by
	/// GUIScreenMonsterPartyMonsterList.partyNum, and PartyEndless when its endless check passes.
	/// The list can end up empty, which stops flashing.
	/// </summary>
	public static void SetIconFlashType_MONSETR_LIST_PARTY()
	{
		if( null == iconFlashModeS )
		{
			iconFlashModeS = new List< IconFlashMode >();
		}
		
		iconFlashModeS.Clear( );
		if( MonsterManager.CheckAllMonsterDataStateFlagMyParty( GUIScreenMonsterPartyMonsterList.partyNum))
		{
			iconFlashModeS.Add( IconFlashMode.Party );
		}
		if( MonsterManager.CheckAllMonsterDataStateFlagPartyEndless() ) {
			iconFlashModeS.Add( IconFlashMode.PartyEndless );
		}
	}

	/// <summary>
	/// Branches on party type. A normal party can add Party. Either colosseum type adds PartyColoss
	/// when the chosen party number has attack or defence members. Any other type leaves the list
	/// empty.
	/// </summary>
	public static void SetIconFlashType_MONSETR_LIST_PARTY_SINGLE()
	{
		if( null == iconFlashModeS )
		{
			iconFlashModeS = new List< IconFlashMode >();
		}
		
		iconFlashModeS.Clear( );
		switch( GUIScreenPartyBase.PartyType )
		{
		case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
			if( MonsterManager.CheckAllMonsterDataStateFlagMyParty( GUIScreenMonsterPartyMonsterList.partyNum))
			{
				iconFlashModeS.Add( IconFlashMode.Party );
			}
			break;
		case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
		case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
			if( MonsterManager.CheckAllMonsterDataStateFlagMyPartyAtack( GUIScreenMonsterPartyMonsterList.partyNum ) ||
				MonsterManager.CheckAllMonsterDataStateFlagMyPartyDefence( GUIScreenMonsterPartyMonsterList.partyNum ) ) {
				iconFlashModeS.Add( IconFlashMode.PartyColoss );
			}
			break;
		}
	}
	
	/// <summary>
	/// For the colosseum types, PartyColoss is added only when the opposite side's check passes:
	/// attack screens test defence, and defence screens test attack. A normal party gets an empty
	/// list.
	/// </summary>
	public static void SetIconFlashType_MONSETR_LIST_PARTY_MUL()
	{
		if( null == iconFlashModeS )
		{
			iconFlashModeS = new List< IconFlashMode >();
		}
		
		iconFlashModeS.Clear( );
		switch( GUIScreenPartyBase.PartyType )
		{
		case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
			break;
		case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
			if( MonsterManager.CheckAllMonsterDataStateFlagMyPartyDefence( GUIScreenMonsterPartyMonsterList.partyNum ) ) {
				iconFlashModeS.Add( IconFlashMode.PartyColoss );
			}
			break;
		case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
			if( MonsterManager.CheckAllMonsterDataStateFlagMyPartyAtack( GUIScreenMonsterPartyMonsterList.partyNum ) ) {
				iconFlashModeS.Add( IconFlashMode.PartyColoss );
			}
			break;
		}
	}

	public static void SetIconFlashType_MONSETR_LIST_COMPO()
	{
		if( null == iconFlashModeS )
		{
			iconFlashModeS = new List< IconFlashMode >();
		}
		
		iconFlashModeS.Clear( );
		iconFlashModeS.Add( IconFlashMode.Party );
	}	
	
	/// <summary>
	/// Confirmation is added first when its check passes, which makes it the first mode to flash;
	/// Party always follows. The evolve and sell variants below use the same pattern with their own
	/// modes.
	/// </summary>
	public static void SetIconFlashType_MONSETR_LIST_COMPO_MATERIAL()
	{
		if( null == iconFlashModeS )
		{
			iconFlashModeS = new List< IconFlashMode >();
		}
		
		iconFlashModeS.Clear( );
		if( MonsterManager.CheckAllMonsterDataStateFlagConfirmationMaterial())
		{
			iconFlashModeS.Add( IconFlashMode.Confirmation );
		}
		iconFlashModeS.Add( IconFlashMode.Party );
	}
	
	public static void SetIconFlashType_MONSETR_LIST_EVOLVE()
	{
		if( null == iconFlashModeS )
		{
			iconFlashModeS = new List< IconFlashMode >();
		}
		
		iconFlashModeS.Clear( );
		if( MonsterManager.CheckAllMonsterDataStateFlagCanEvolve())
		{
			iconFlashModeS.Add( IconFlashMode.CanEvolve );
		}
		iconFlashModeS.Add( IconFlashMode.Party );
	}
	
	public static void SetIconFlashType_MONSETR_LIST_SELL()
	{
		if( null == iconFlashModeS )
		{
			iconFlashModeS = new List< IconFlashMode >();
		}
		
		iconFlashModeS.Clear( );
		if( MonsterManager.CheckAllMonsterDataStateFlagSell())
		{
			iconFlashModeS.Add( IconFlashMode.Sell );
		}
		iconFlashModeS.Add( IconFlashMode.Party );
	}

	public static void SetIconFlashType_NEW()
	{
		if( null == iconFlashModeS )
		{
			iconFlashModeS = new List< IconFlashMode >();
		}
		
		iconFlashModeS.Clear( );
		iconFlashModeS.Add( IconFlashMode.New );
	}

	/// <summary>
	/// Scans every monster once and adds each mode when the first qualifying monster is found. The
	/// b* flags stop repeat checks after a hit, and Contains keeps entries unique. The list order
	/// is the order of discovery; for a single monster it runs CanEvolve, Party, PartyEndless,
	/// PartyColoss, TrgSkillEvolve, EvolveMax, EnhanceMax. An empty monster list yields an empty
	/// list.
	/// </summary>
	public static void SetIconFlashType_ALL()
	{
		if( null == iconFlashModeS )
		{
			iconFlashModeS = new List< IconFlashMode >();
		}
		
		iconFlashModeS.Clear( );
		
		List< MonsterData >		monsterDataS = MonsterManager.GetMonsterDataS( );
		bool bCE = false;
		bool bP = false;
		bool bPE = false;
		bool bPC = false;
		bool bS = false;
		bool bEM = false;
		bool bEM2 = false;
		for( int i = monsterDataS.Count , j = 0 ; j < i ; j++ ) {
			MonsterData	mdt = monsterDataS[ j ];
			int unique_id = mdt.uniqueID;
			int mons_id = mdt.monsterId;
			int level = mdt.level;
			if( !bCE && CheckStateFlagCanEvolve( unique_id ) ) {
				bCE = true;
				if( !iconFlashModeS.Contains( IconFlashMode.CanEvolve ) ) {
					iconFlashModeS.Add( IconFlashMode.CanEvolve );
				}
			}
			if( !bP && CheckStateFlagParty( unique_id ) ) {
				bP = true;
				if( !iconFlashModeS.Contains( IconFlashMode.Party ) ) {
					iconFlashModeS.Add( IconFlashMode.Party );
				}
			}
			if( !bPE && CheckStateFlagPartyEndless( unique_id ) ) {
				bPE = true;
				if( !iconFlashModeS.Contains( IconFlashMode.PartyEndless ) ) {
					iconFlashModeS.Add( IconFlashMode.PartyEndless );
				}
			}
			if( !bPC &&
					CheckStateFlagPartyAtack( unique_id ) ||
					CheckStateFlagPartyDefence( unique_id ) ) {
				bPC = true;
				if( !iconFlashModeS.Contains( IconFlashMode.PartyColoss ) ) {
					iconFlashModeS.Add( IconFlashMode.PartyColoss );
				}
			}
			// bEM is set only once one of the two composition screens is loaded, so until then
			// this check repeats for every monster. TrgSkillEvolve is added only when
			// MonsterManager.CheckAllSameSkill also passes.
			if( !bEM ) {
				if( GUIManager.IsLoadedGUI( "UIMonsterCompositionList" ) ||
					GUIManager.IsLoadedGUI( "UIMonsterCompositionConfirmation" ) ) {
					bEM = true;
					if( MonsterManager.CheckAllSameSkill( ) && !iconFlashModeS.Contains( IconFlashMode.TrgSkillEvolve ) ) {
						iconFlashModeS.Add( IconFlashMode.TrgSkillEvolve );
					}
				}
			}
			// EvolveMax is tested by master monster id, while EnhanceMax uses the unique id and
			// the current level.
			if( !bS && CheckStateFlagEvolveMax( mons_id ) ) {
				bS = true;
				if( !iconFlashModeS.Contains( IconFlashMode.EvolveMax ) ) {
					iconFlashModeS.Add( IconFlashMode.EvolveMax );
				}
			}
			if( !bEM2 && CheckStateFlagEnhanceMax( unique_id , level ) ) {
				bEM2 = true;
				if( !iconFlashModeS.Contains( IconFlashMode.EnhanceMax ) ) {
					iconFlashModeS.Add( IconFlashMode.EnhanceMax );
				}
			}
		}
	}

	//指定のuniqueIDのモンスターに進化可能アイコン必要か判定返し
	static private bool CheckStateFlagCanEvolve( int uniqueID ) {
		// True only when CheckEvolutionMaterial returns 2; any other result, 0 included, gives
		// false.
		int ret = MonsterManager.CheckEvolutionMaterial( uniqueID );
		if( ret != 0 && ret == 2 ) {
			return true;
		}
		return false;
	}
	//指定のuniqueIDのモンスターにパーティーアイコン必要か判定返し
	static private bool CheckStateFlagParty( int uniqueID ) {
		// Scans each party's member list for the unique id, skipping null parties, null lists and
		// null members, and returns at the first match. The three checks below do the same against
		// the endless, attack and defence party lists.
		List< MonsterParty > partyS = MonsterManager.GetMonsterParty( );
		for( int i = partyS.Count , j = 0 ; j < i ; j++ ) {
			MonsterParty	party = partyS [ j ];
			if( party == null )
			{
				continue;
			}
			if( null == party.monsterData )
			{
				continue;
			}
			for( int k = party.monsterData .Count, l = 0 ; l < k ; l++ ) {
				MonsterData mdt = party.monsterData [ l ];
				if( mdt == null )
				{
					continue;
				}
				if( uniqueID == mdt.uniqueID )
				{
					return true;
				}
			}
		}
		return false;
	}
	//指定のuniqueIDのモンスターにエンドレスアイコン必要か判定返し
	static private bool CheckStateFlagPartyEndless( int uniqueID ) {
		List< MonsterParty > endlessS = MonsterManager.GetMonsterPartyEndless( );
		for( int i = endlessS.Count , j = 0 ; j < i ; j++ ) {
			MonsterParty	party = endlessS[ j ];
			if( party == null )
			{
				continue;
			}
			if( null == party.monsterData )
			{
				continue;
			}
			for( int k = party.monsterData .Count, l = 0 ; l < k ; l++ ) {
				MonsterData mdt = party.monsterData [ l ];
				if( mdt == null )
				{
					continue;
				}
				if( uniqueID == mdt.uniqueID )
				{
					return true;
				}
			}
		}
		return false;
	}
	//指定のuniqueIDのモンスターが攻撃パーティーに含まれるか判定返し
	static private bool CheckStateFlagPartyAtack( int uniqueID ) {
		List< MonsterParty > atackS = MonsterManager.GetMonsterPartyAtack( );
		for( int i = atackS.Count , j = 0 ; j < i ; j++ ) {
			MonsterParty	party = atackS[ j ];
			if( party == null )
			{
				continue;
			}
			if( null == party.monsterData )
			{
				continue;
			}
			for( int k = party.monsterData .Count, l = 0 ; l < k ; l++ ) {
				MonsterData mdt = party.monsterData [ l ];
				if( mdt == null )
				{
					continue;
				}
				if( uniqueID == mdt.uniqueID )
				{
					return true;
				}
			}
		}
		return false;
	}
	//指定のuniqueIDのモンスターが防衛パーティーに含まれるか判定返し
	static private bool CheckStateFlagPartyDefence( int uniqueID ) {
		List< MonsterParty > defenceS = MonsterManager.GetMonsterPartyDefence( );
		for( int i = defenceS.Count , j = 0 ; j < i ; j++ ) {
			MonsterParty	party = defenceS[ j ];
			if( party == null )
			{
				continue;
			}
			if( null == party.monsterData )
			{
				continue;
			}
			for( int k = party.monsterData .Count, l = 0 ; l < k ; l++ ) {
				MonsterData mdt = party.monsterData [ l ];
				if( mdt == null )
				{
					continue;
				}
				if( uniqueID == mdt.uniqueID )
				{
					return true;
				}
			}
		}
		return false;
	}
	//指定のモンスターIDのモンスターに最大進化アイコン必要か判定返し
	static private bool CheckStateFlagEvolveMax( int monsterID ) {
		// True when the master data's evolutionType is TYPE_NONE and its evolutionBeforeId is
		// nonzero. With TYPE_NONE, evolutionBeforeId 120 gives true and evolutionBeforeId 0 gives
		// false.
		MonsterParameter mp = MonsterManager.GetMonsterParamByMID( monsterID );
		if( mp.evolutionType == monsterMasterData.MONSTER_EVOLUTION_TYPE.TYPE_NONE && mp.evolutionBeforeId != 0 ) {
			return true;
		}
		return false;
	}
	//指定のunique_idのモンスターに最大強化アイコン必要か判定返し
	static private bool CheckStateFlagEnhanceMax( int uniqueID , int monsterLevel ) {
		// True only when the level cap is above 1, CheckData reports the action skill rank at its
		// maximum, and the current level has reached the cap. With cap 50, level 50 gives true and
		// level 49 gives false; a cap of 1 always gives false.
		int lv = MonsterManager.GetUserMonsterDataByUnique( uniqueID ).LevelMax;
		if( lv > 1 ) {
			if( CheckData.CheckActionSkillRankMax( uniqueID ) ) {
				if( lv <= monsterLevel ) {
					return true;
				}
			}
		}
		return false;
	}


	//■アイコン点滅を優先度順に切り替え表示ver用
	public static void SetIconFlashType_ALL_FOR_EVOLVE()
	{
		// Unlike SetIconFlashType_ALL, the order here is fixed by the sequence of checks, not by
		// which monster is found first. Earlier checks therefore flash first.
		if( null == iconFlashModeS )
		{
			iconFlashModeS = new List< IconFlashMode >();
		}
		
		iconFlashModeS.Clear( );
		// リストソート
		//	オールモード以下全てを確認し優先度の高い配信るものよりリストに登録されていくようにする。
		if( MonsterManager.CheckAllMonsterDataStateFlagCanEvolve())
		{
			iconFlashModeS.Add( IconFlashMode.CanEvolve );
		}
		if( MonsterManager.CheckAllMonsterDataStateFlagParty())
		{
			iconFlashModeS.Add( IconFlashMode.Party );
		}
		if( MonsterManager.CheckAllMonsterDataStateFlagPartyEndless())
		{
			iconFlashModeS.Add( IconFlashMode.PartyEndless );
		}
		if( MonsterManager.CheckAllMonsterDataStateFlagPartyAtack() || MonsterManager.CheckAllMonsterDataStateFlagPartyDefence())
		{
			iconFlashModeS.Add( IconFlashMode.PartyColoss );
		}
		if( MonsterManager.CheckAllMonsterDataStateFlagEvolveMax())
		{
			iconFlashModeS.Add( IconFlashMode.EvolveMax );
		}
		if( MonsterManager.CheckAllMonsterDataStateFlagEnhanceMax())
		{
			iconFlashModeS.Add( IconFlashMode.EnhanceMax );
		}
	}

	/// <summary>
	/// Single-bit values, so several left-down requests can be held together in m_ShowLeftDownFlag.
	/// The shared icon stays visible while any bit is set.
	/// </summary>
	private enum eLeftDownIconType
	{
		NONE		= 0x00 ,
		ATTACK		= 0x01 ,
		COST		= 0x02 ,
		HP			= 0x04 ,
		LEVEL		= 0x08 ,
		LEVELMAX	= 0x10 ,
		MP			= 0x20 ,
		PRICE		= 0x40 ,
		RACE00		= 0x80 ,
		RACE01		= 0x100 ,
		RACE02		= 0x200 ,
		RACE03		= 0x400 ,
		RACE04		= 0x800 ,
		RACE05		= 0x1000 ,
		RACE06		= 0x2000 ,
		RACE07		= 0x4000 ,
		RACE08		= 0x8000 ,
		RACE09		= 0x10000 ,
		RACE10		= 0x20000 ,
		RACE11		= 0x40000 ,
		RACE12		= 0x80000 ,
		PARITY		= 0x100000 ,
		SKILL		= 0x200000 ,
		RARITY		= 0x400000 ,
	}

	/// <summary>
	/// Pairs an atlas and sprite index with the left-down bit that showRACE uses when it displays
	/// that sprite.
	/// </summary>
	private class IconAtlasData
	{
		public exAtlas				atlasSource;
		public int					atlasIndex;
		public eLeftDownIconType	iconType;

		//コンストラクタ
		public IconAtlasData( exAtlas atlas , int index , eLeftDownIconType type )
		{
			atlasSource = atlas;
			atlasIndex = index;
			iconType = type;
		}
	}

	/// <summary>
	/// Bits combined in m_ShowDownFlag. Each pairs with the eDownTextType member of the same name.
	/// </summary>
	private enum eDownIconType
	{
		NONE		= 0x000 ,
		ATTACK_NUM	= 0x001 ,
		COST_NUM	= 0x002 ,
		HP_NUM		= 0x004 ,
		LEVEL_NUM	= 0x008 ,
		LEVEL_MAX	= 0x010 ,
		MP_NUM		= 0x020 ,
		PRICE_NUM	= 0x040 ,
		PARITY_NUM	= 0x080 ,
		RECOVER_SKILL	= 0x100 ,
		SAME_SKILL	= 0x200 ,
		SKILL_NUM	= 0x400 ,
		TAG_TEXT	= 0x800 ,
	}

	/// <summary>
	/// Sequential indices 0 to 12 into m_ShowDownText, unlike the bit values of eDownIconType. When
	/// adding an item, keep the two enums in step.
	/// </summary>
	private enum eDownTextType
	{
		NONE		= 0x00 ,
		ATTACK_NUM	= 0x01 ,
		COST_NUM	= 0x02 ,
		HP_NUM		= 0x03 ,
		LEVEL_NUM	= 0x04 ,
		LEVEL_MAX	= 0x05 ,
		MP_NUM		= 0x06 ,
		PRICE_NUM	= 0x07 ,
		PARITY_NUM	= 0x08 ,
		RECOVER_SKILL	= 0x09 ,
		SAME_SKILL	= 0x0A ,
		SKILL_NUM	= 0x0B ,
		TAG_TEXT	= 0x0C ,
	}

	/// <summary>
	/// Read by ShowGUI, the touch handlers and ShowInformation. ShowGUI dereferences it, so it must
	/// be set before the part is shown.
	/// </summary>
	public MonsterData monster
	{
		get{ return monster_; }
		set{ monster_ = value; }
	}

	private	MonsterData	monster_ = null;
	
	// for Part
	public GameObject	partCursor = null;
	public GameObject	partSelectFlash = null;

	/// <summary>
	/// Sprite sources and child slots, assigned from outside. ChangeDimmed and several setters use
	/// the exSprite slots other than m_FavoriteIcon without null checks. The three text fields and
	/// m_FavoriteIcon are checked where they are used.
	/// </summary>
	public exAtlas	m_CommonAtlas = null;
	public exAtlas	m_MonsterIconInfoAtlas = null;
	public exSprite	m_CenterIcon = null;
	public exSpriteFont	m_CenterText = null;
	public exSprite	m_LeftDownIcon = null;
	public exSprite	m_LeftUpIcon = null;
	public exSprite	m_LeftUpLeaderIcon = null;
	public exSprite m_RightIcon = null;
	public exSprite	m_RightUpIcon = null;
	public exSprite	m_UpIcon = null;
	public exSprite	m_FavoriteIcon = null;

	public GameStringsFont m_DownText = null;
	public GameStringsFont m_RightText = null;
	public GameStringsFont m_UpText = null;

	private IconAtlasData m_RaceData = null;

	/// <summary>
	/// Bit masks of the requested left-down and bottom items; each matching child is active while
	/// its mask is nonzero.
	/// </summary>
	private	int	m_ShowLeftDownFlag = (int)eLeftDownIconType.NONE;
	private	int m_ShowDownFlag = (int)eDownIconType.NONE;

	/// <summary>
	/// Per-slot switches indexed by IconFlashMode. Setters record which modes apply to this tile,
	/// and UpdateIcon changes a slot only when the switch for the current mode is set.
	/// </summary>
	private	bool[]	m_FlashSwitchsUp = new bool[ ( int )IconFlashMode.AllMode ];
	private	bool[]	m_FlashSwitchsCenter = new bool[ ( int )IconFlashMode.AllMode ];
	private	bool[]	m_FlashSwitchsLeftUp = new bool[ ( int )IconFlashMode.AllMode ];
	private	bool[]	m_FlashSwitchsLeftUpLeader = new bool[ ( int )IconFlashMode.AllMode ];
	private	bool[]	m_FlashSwitchsDown = new bool[ ( int )IconFlashMode.AllMode ];

	/// <summary>
	/// Bottom text table indexed by eDownTextType. It is sized by IconFlashMode.AllMode (22), which
	/// covers the 13 text slots.
	/// </summary>
	private	string[]	m_ShowDownText = new string[ ( int )IconFlashMode.AllMode ];

	/// <summary>
	/// While true, ChangeColor is ignored, so a greyed tile keeps its tint.
	/// </summary>
	[SerializeField]
	private	bool	dimmed = false;
	private exSprite PART_Sprite = null;
	private exSpriteBorder PART_SpriteBorder = null;
	
	/// <summary>
	/// Parent for the number badge. InitChild also picks it up by child name.
	/// </summary>
	[SerializeField]
	private	Transform	NUMBER_LOCATOR = null;
	[SerializeField]
	private	Transform	USE_ICON = null;

	/// <summary>
	/// nowIconNum is this tile's position in iconFlashModeS. touchStartTime and showInfomode track
	/// the hold that opens the information view, and partyStartTime marks the start of the current
	/// flash phase.
	/// </summary>
	private	int		nowIconNum = 0;
	private	float	touchStartTime = 0f;
	private	bool	showInfomode = false;
	private	float	partyStartTime = Time.realtimeSinceStartup;

	/// <summary>
	/// Resets the tile for reuse: it undims, removes the number badge (which also clears
	/// useMonster) and turns off party, lock and status flags. Stat values and show* toggles are
	/// left as they were; AllHideInfo resets those.
	/// </summary>
	public void ClearMonsterData()
	{
		SetDimmed( false );
		numberSelect = -1;
		inPartyMonster = false;
		partyMonster = false;
		inuseMonster = false;
		lockMonster = false;
		useMonster = false;
		disableInformation = false;
		newMonster = false;
		unknownMonster = false;
		kakuseiMonster = false;
	}

	/// <summary>
	/// Tints the part sprite, its border and the left-up, up and centre icons. It is ignored while
	/// dimmed, so it cannot override the grey.
	/// </summary>
	public void ChangeColor( Color col )
	{
		if( dimmed )
		{
			return;
		}
		if( null != PART_Sprite )
		{
			PART_Sprite.color = col;
		}
		if( null != PART_SpriteBorder )
		{
			PART_SpriteBorder.color = col;
		}
		m_LeftUpIcon.color = col;
		m_UpIcon.color = col;
		m_CenterIcon.color = col;
	}

	public void SetDimmed( bool flag )
	{
		dimmed = flag;
		ChangeDimmed();
	}

	/// <summary>
	/// Dimming greys only the part sprite and border, 0.5 on each channel, then returns before the
	/// icons and texts, which keep their colours. Undimming resets everything to white, which also
	/// undoes ChangeColor tints and textColor.
	/// </summary>
	private void ChangeDimmed()
	{
		Color col;
		if( dimmed )
		{
			col = new Color( 0.5f , 0.5f , 0.5f );
		}
		else
		{
			col = new Color( 1f , 1f , 1f );
		}
		if( null != PART_Sprite )
		{
			PART_Sprite.color = col;
		}
		if( null != PART_SpriteBorder )
		{
			PART_SpriteBorder.color = col;
		}
		if( dimmed )
		{
			return;
		}
		m_CenterIcon.color = col;
		m_LeftDownIcon.color = col;
		m_LeftUpIcon.color = col;
		m_LeftUpLeaderIcon.color = col;
		m_RightIcon.color = col;
		m_RightUpIcon.color = col;
		m_UpIcon.color = col;
		if( null != m_DownText )
		{
			m_DownText.color = col;
		}
		if( null != m_RightText )
		{
			m_RightText.color = col;
		}
		if( null != m_UpText )
		{
			m_UpText.color = col;
		}
	}
	

	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake()
	{
		// 最初は隠しておく.
		if( null != m_CenterIcon )
		{
			// Hides every child slot first, so a new tile shows nothing until its setters turn
			// parts on.
			m_CenterIcon.gameObject.SetActive( false );
		}
		if( null != m_CenterText )
		{
			m_CenterText.gameObject.SetActive( false );
		}
		if( null != m_LeftDownIcon )
		{
			m_LeftDownIcon.gameObject.SetActive( false );
		}
		if( null != m_LeftUpIcon )
		{
			m_LeftUpIcon.gameObject.SetActive( false );
		}
		if( null != m_LeftUpLeaderIcon )
		{
			m_LeftUpLeaderIcon.gameObject.SetActive( false );
		}
		if( null != m_RightIcon )
		{
			m_RightIcon.gameObject.SetActive( false );
		}
		if( null != m_RightUpIcon )
		{
			m_RightUpIcon.gameObject.SetActive( false );
		}
		if( null != m_UpIcon )
		{
			m_UpIcon.gameObject.SetActive( false );
		}
		if( null != m_FavoriteIcon )
		{
			m_FavoriteIcon.gameObject.SetActive( false );
		}
		if( null != m_DownText )
		{
			m_DownText.gameObject.SetActive( false );
		}
		if( null != m_UpText )
		{
			m_UpText.gameObject.SetActive( false );
		}

		// Clears all flash switches and text slots, so no mode flashes and no stale text is
		// copied.
		for( int i = 0 ; i < ( int ) IconFlashMode.AllMode ; i++ )
		{
			m_FlashSwitchsUp[ i ] = false;
			m_FlashSwitchsCenter[ i ] = false;
			m_FlashSwitchsLeftUp[ i ] = false;
			m_FlashSwitchsLeftUpLeader[ i ] = false;
			m_FlashSwitchsDown[ i ] = false;

			m_ShowDownText[ i ] = string.Empty;
		}

		// Cached for ChangeColor and ChangeDimmed; either component may be absent.
		PART_Sprite = GetComponent<exSprite>();
		PART_SpriteBorder = GetComponent<exSpriteBorder>();

		base.Awake();

		// Runs after base.Awake. Its show* setters have no equality check, so they apply even
		// though the flags are already false; through showPLUS this also hides the right icon
		// while plus is 0.
		AllHideInfo();
	}
	
	/// <summary>
	/// Turns off every bottom and left-down item, plus the party, intend and nikotama flags.
	/// AllHideInfoWithoutNikotama below does the same but leaves nikotamaMonster as it is.
	/// </summary>
	public void AllHideInfo()
	{
		showATTACK = false;
		showSKILL = false;
		showCOST = false;
		showHP = false;
		showLEVEL = false;
		showLEVELMAX = false;
		showMP = false;
		showPRICE = false;
		showPLUS = false;
		showRACE = false;
		showRARITY = false;
		partyMonster = false;
		intendMonster = false;
		intendIconMonster = false;
		nikotamaMonster = false;
	}
	
	public void AllHideInfoWithoutNikotama()
	{
		showATTACK = false;
		showSKILL = false;
		showCOST = false;
		showHP = false;
		showLEVEL = false;
		showLEVELMAX = false;
		showMP = false;
		showPRICE = false;
		showPLUS = false;
		showRACE = false;
		showRARITY = false;
		intendMonster = false;
		intendIconMonster = false;
		partyMonster = false;
	}

	/***********************************************************
	// 画面に配置されたら初期化するための関数.
	 */
	protected override void InitChild( Transform tran )
	{
		// Runs the base handling first, then captures the child named NUMBER_LOCATOR as the badge
		// parent.
		base.InitChild( tran );

		//-------------------------
		// パーツ固有

		if( "NUMBER_LOCATOR" == tran.name )
		{
			NUMBER_LOCATOR = tran;
		}
	}

	/// <summary>
	/// Sets or clears one bit and shows the shared left-down icon while any bit remains. Clearing
	/// subtracts only the bits actually set: mask 0x09 (ATTACK and LEVEL) minus (0x09 &amp; 0x08)
	/// leaves 0x01. Clearing a bit that is not set subtracts 0, so repeated clears change nothing.
	/// </summary>
	private void ReferenceShowLeftDown( bool value , eLeftDownIconType type )
	{
		if( value )
		{
			m_ShowLeftDownFlag = m_ShowLeftDownFlag | (int)type;
		}
		else
		{
			m_ShowLeftDownFlag = m_ShowLeftDownFlag - ( m_ShowLeftDownFlag & (int)type );
		}

		if( null != m_LeftDownIcon )
		{
			m_LeftDownIcon.gameObject.SetActive( m_ShowLeftDownFlag > 0 );
		}
	}

	/// <summary>
	/// Uses the same mask rule as ReferenceShowLeftDown, but enabling also copies the matching text
	/// slot into m_DownText, so the last item turned on decides the text. Disabling leaves the text
	/// unchanged; if another item is still set, its text is not restored.
	/// </summary>
	private void ReferenceShowDown( bool value , eDownIconType type , eDownTextType textType )
	{
		if( value )
		{
			m_ShowDownFlag = m_ShowDownFlag | (int)type;
			if( null != m_DownText ) {
				m_DownText.text = m_ShowDownText[ ( int )textType ];
			}
		}
		else
		{
			m_ShowDownFlag = m_ShowDownFlag - ( m_ShowDownFlag & (int)type );
		}
		
		if( null != m_DownText )
		{
			m_DownText.gameObject.SetActive( m_ShowDownFlag > 0 );
		}
	}
	
	//パーツ表示時に呼ばれる
	public override void ShowGUI( )
	{
		// A negative uniqueID returns before base.ShowGUI, so neither the cursor nor the flash
		// position is reset. Otherwise the cursor is hidden and flashing restarts from the first
		// mode.
		if ( monster.uniqueID < 0)
		{
			return;
		}

		base.ShowGUI();
		if( null != partCursor ) {
			partCursor.SetActive( false );
		}
		
		nowIconNum = 0;
	}
	
	public override void UpdateShowCard()
	{
	}

	/// <summary>
	/// Turning on always sets the sprite and restarts the flash timer. m_UpdateState goes to 0 and
	/// partyStartTime is set 0.16 s back, so the next Update is already past the 0.15 s wait.
	/// Turning off only deactivates the slot and leaves its sprite as it was.
	/// </summary>
	void IconActive(exSprite sprite, bool isActive, exAtlas atlas, int atlasIndex)
	{
		//フラグオンなら強制切り替え
		if (isActive)
		{
			m_UpdateState = 0;
			partyStartTime = Time.realtimeSinceStartup-0.16f ; //最初だけ即実行
			//初回描画
			sprite.SetSprite(atlas, atlasIndex, false);
		}
		
		//フラグオフ時は無条件に前回描画したものを表示しない
		if (sprite.gameObject.activeSelf != isActive)
		{
			sprite.gameObject.SetActive(isActive);
		}
	}

	/// <summary>
	/// 0 waits to show the current mode's icon; 1 waits to advance and hide it.
	/// </summary>
	private	int	m_UpdateState = 0;

	/// <summary>
	/// Two-phase cycle measured from partyStartTime. In state 0, after more than 0.15 s the current
	/// mode is shown. In state 1, after more than 1 s partyStartTime moves to now, nowIconNum
	/// advances with wraparound, and the new mode's icon is hidden. Each mode is thus visible from
	/// about 0.15 s to 1 s of its cycle. Tiles without m_UpIcon skip flashing entirely.
	/// </summary>
	protected override void Update()
	{
		base.Update();
		//サイドラインに表示するものがない時は無視
		if (m_UpIcon == null) { return; }

		//経過時間を取得
		float game_Time_ = Time.realtimeSinceStartup-partyStartTime;
		
		switch( m_UpdateState ) {
		case 0:
			if( game_Time_ > 0.15f ) {
				//表示切り替え
				UpdateIcon( true );
				m_UpdateState = 1;
			}
			break;
			
		case 1:
			if( game_Time_ > 1f ) {
				// Adding the elapsed time moves the phase start to the current time, so the next
				// phase is measured from here.
				partyStartTime += game_Time_;
				if( iconFlashModeS != null && iconFlashModeS.Count > 0 ) {
					nowIconNum++;
					if( nowIconNum >= iconFlashModeS.Count ) {
						nowIconNum = 0;
					}
				}
				UpdateIcon( false );
				m_UpdateState = 0;
			}
			break;
		}
	}

	void UpdateIcon( bool v )
	{
		// Runs only when the mode list is non-empty, and returns for unknown or kakusei tiles,
		// leaving their centre icon or text alone. Otherwise the left-up and centre icons are
		// hidden, and the up slot takes the first set flag among confirmation, evolution material,
		// sell and m-plus. These go through IconActive(true), which rewinds the timer, so the
		// hidden gap after an advance is skipped.
		if( iconFlashModeS != null && iconFlashModeS.Count > 0 )
		{
			// 不明と覚醒モンスのでは点滅アイコンを優先的に表示させないという仕様なため.
			if( unknownMonster ||
				kakuseiMonster )
			{
				return;
			}
			
			//----------------------------------
			
			// 固定優先度のアイコンを消す（フラグオで表示させる）
			m_LeftUpIcon.gameObject.SetActive( false );
			m_CenterIcon.gameObject.SetActive( false );
			if( confirmationMaterialMonster )
			{
				IconActive(m_UpIcon, true, m_MonsterIconInfoAtlas, 6);
			}
			else if(evolutionMaterialMonster)
			{
				IconActive(m_UpIcon, true, m_MonsterIconInfoAtlas, 10);
			}
			else if( sellMonster )
			{
				IconActive(m_UpIcon, true, m_MonsterIconInfoAtlas, 0);
			}
			//m-plus追加
			else if( mplusMonster )
			{
				IconActive(m_UpIcon, true, m_MonsterIconInfoAtlas, 13);
			}
			else
			{
				m_UpIcon.gameObject.SetActive( false );
			}
			
			//----------------------------------
			
			//指定した時の場所を取得
			for( int i = 0; i < iconFlashModeS.Count; i++ )
			{
				//今回のループではスキップ
				if( i != nowIconNum ) { continue; }
				
				// Only the entry at nowIconNum is handled, so if the list has shrunk below
				// nowIconNum nothing is shown this phase. Each case acts only when this tile's
				// switch for that mode is set: v true shows the slot and v false hides it. Modes
				// without a case, such as Sell, leave the slot as the fixed step above set it.
				switch( iconFlashModeS[ i ] )
				{
				case IconFlashMode.Party :
					//該当のスイッチオン
					if( m_FlashSwitchsUp[ ( int )iconFlashModeS[ nowIconNum ] ] )
					{
						IconActive(m_UpIcon, v, m_MonsterIconInfoAtlas, 17);
					}
					break;
				
				case IconFlashMode.PartyEndless:
					//該当のスイッチオン
					if( m_FlashSwitchsUp[ ( int )iconFlashModeS[ nowIconNum ] ] ) {
						IconActive(m_UpIcon, v, m_MonsterIconInfoAtlas, 1);
					}
					break;

				case IconFlashMode.CanEvolve :
					//該当のスイッチオン
					if( m_FlashSwitchsUp[ ( int )iconFlashModeS[ nowIconNum ] ] )
					{
						IconActive(m_UpIcon, v, m_MonsterIconInfoAtlas, 5);
					}
					break;
					
				case IconFlashMode.SKEvolution :
					//該当のスイッチオン
					if( m_FlashSwitchsUp[ ( int )iconFlashModeS[ nowIconNum ] ] )
					{
						IconActive(m_UpIcon, v, m_MonsterIconInfoAtlas, 11);
					}
					break;
					
				case IconFlashMode.TEvolution :
					//該当のスイッチオン
					if( m_FlashSwitchsUp[ ( int )iconFlashModeS[ nowIconNum ] ] )
					{
						IconActive(m_UpIcon, v, m_MonsterIconInfoAtlas, 12);
					}
					break;
					
				case IconFlashMode.TrgSkillEvolve :
					//該当のスイッチオン
					if( m_FlashSwitchsUp[ ( int )iconFlashModeS[ nowIconNum ] ] )
					{
						IconActive(m_UpIcon, v, m_MonsterIconInfoAtlas, 18);
					}
					break;
					
				case IconFlashMode.EvolveMax :
					//該当のスイッチオン
					if( m_FlashSwitchsUp[ ( int )iconFlashModeS[ nowIconNum ] ] )
					{
						IconActive(m_UpIcon, v, m_MonsterIconInfoAtlas, 3);
					}
					break;
					
				case IconFlashMode.EnhanceMax :
					//該当のスイッチオン
					if( m_FlashSwitchsUp[ ( int )iconFlashModeS[ nowIconNum ] ] )
					{
						IconActive(m_UpIcon, v, m_MonsterIconInfoAtlas, 2);
					}
					break;
					
				case IconFlashMode.Intend :
					//該当のスイッチオン
					if( m_FlashSwitchsUp[ ( int )iconFlashModeS[ nowIconNum ] ] )
					{
						IconActive(m_UpIcon, v, m_CommonAtlas, 305);
					}
					break;


				case IconFlashMode.PartyColoss :
					//該当のスイッチオン
					if( m_FlashSwitchsCenter[ ( int )iconFlashModeS[ nowIconNum ] ] )
					{
						IconActive(m_CenterIcon, v, m_MonsterIconInfoAtlas, 15);
					}
					break;
					
				case IconFlashMode.PartyAtack :
					//該当のスイッチオン
					if( m_FlashSwitchsCenter[ ( int )iconFlashModeS[ nowIconNum ] ] )
					{
						IconActive(m_CenterIcon, v, m_MonsterIconInfoAtlas, 14);
					}
					break;
					
				case IconFlashMode.PartyDefence :
					//該当のスイッチオン
					if( m_FlashSwitchsCenter[ ( int )iconFlashModeS[ nowIconNum ] ] )
					{
						IconActive(m_CenterIcon, v, m_MonsterIconInfoAtlas, 16);
					}
					break;
					
				case IconFlashMode.NikotamaDis :
					//該当のスイッチオン
					if( m_FlashSwitchsCenter[ ( int )iconFlashModeS[ nowIconNum ] ] )
					{
						IconActive(m_CenterIcon, v, m_MonsterIconInfoAtlas, 8);
					}
					break;

				// Leader and New toggle their own slots directly, without changing the sprites
				// that lockMonster and newMonster set earlier.
				case IconFlashMode.Leader :
					//該当のスイッチオン
					if( m_FlashSwitchsLeftUpLeader[ ( int )iconFlashModeS[ nowIconNum ] ] )
					{
						if( m_LeftUpLeaderIcon.gameObject.activeSelf != v ) {
							m_LeftUpLeaderIcon.gameObject.SetActive(v);
						}
					}
					break;
					
				case IconFlashMode.New :
					//該当のスイッチオン
					if( m_FlashSwitchsLeftUp[ ( int )iconFlashModeS[ nowIconNum ] ] )
					{
						if( m_LeftUpIcon.gameObject.activeSelf != v ) {
							m_LeftUpIcon.gameObject.SetActive(v);
						}
					}
					break;
					
				// SameSkill and RecoverSkill toggle m_DownText without changing its text, so the
				// text shown is whatever ReferenceShowDown or uniqueID last wrote.
				case IconFlashMode.SameSkill :
					//該当のスイッチオン
					if( m_FlashSwitchsDown[ ( int )iconFlashModeS[ nowIconNum ] ] )
					{
						if( null != m_DownText )
						{
							if( m_DownText.gameObject.activeSelf != v ) {
								m_DownText.gameObject.SetActive(v);
							}
						}
					}
					break;
					
				case IconFlashMode.RecoverSkill :
					//該当のスイッチオン
					if( m_FlashSwitchsDown[ ( int )iconFlashModeS[ nowIconNum ] ] )
					{
						if( null != m_DownText )
						{
							if( m_DownText.gameObject.activeSelf != v ) {
								m_DownText.gameObject.SetActive(v);
							}
						}
					}
					break;
				}
			}
		}
		
	}
	
	//------------------------------------------------------
	

	//============================================================
	// タップ関連.
	//============================================================
	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		// まさに操作対象.
		MonsterManager.monsterDataInformation = this.monster_;
		// Records when the hold began and arms a single information check for this touch. The
		// monster stored in MonsterManager just before this line is the one the information view
		// will use.
		touchStartTime = Time.realtimeSinceStartup;
		showInfomode = true;
		base.OnTouchBegan(touch, pos);
	}

	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		// After MonsterManager.informationDisplayTime seconds of holding, and unless
		// disableInformation is set, one check is made. If TouchDistance passes, the touch is
		// ended with false as its third argument, removed from GUIManager so no further events
		// reach this tile, and the information view opens. showInfomode is then cleared either
		// way, so later moves in the same touch cannot open the view.
		if( !disableInformation && showInfomode && Time.realtimeSinceStartup > (touchStartTime + MonsterManager.informationDisplayTime))
		{
			if( TouchDistance( pos ) )
			{	//はみ出たらイベントキャンセル
				OnTouchEnded( touch , pos , false );
				GUIManager.RemoveTouch(touch);		//自分のイベントは削除しておく.
				
				ShowInformation();
			}
			showInfomode = false;
		}
		base.OnTouchMoved(touch, pos);
	}
	
	/***********************************************************
	// モンスター情報を表示する.
	 */
	void ShowInformation()
	{
		// Album tiles request the album screen. Other tiles also hand the monster to the dialog
		// and then open it. Both paths play the _SOUND_SE_OK effect.
		GUIScreenMonsterInfoPage.monsterView = this.monster;
		if( this.showAlbumInformation ) {
			GUIMain.ReqScreen("UIMonsterInformationAlbum", true);
		} else {
			GUIScreenMonsterInfoDLG.monsterView = this.monster;
			GUIMain.ShowCommonDialog( null, "UIMonsterInformationDLG", true);
		}
		
		GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);
	}
}
