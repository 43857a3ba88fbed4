/*
 * Shows one party's HP, total attack and magic, unit thumbnails, and the status button that
 * applies. SetPlayerDataUI must run before SetStatusUI, because the HP ratio divides by the max HP
 * it stores.
 */
using UnityEngine;

public class PartyStatus : MonoBehaviour {
   
   [SerializeField] UILabel Label_AttackNum = null;
   [SerializeField] UILabel Label_MagicNum = null;
   [SerializeField] UILabel Label_HPNumMax = null;
   [SerializeField] UILabel Label_HPNumNow = null;
   [SerializeField] UISprite Gauge_HP = null;
   [SerializeField] UITexture[] UnitThumTex = new UITexture[5];

	[SerializeField] GameObject BtnDown = null;
	[SerializeField] GameObject BtnChangeParty = null;
	[SerializeField] GameObject BtnBattleNow = null;
	 
   [SerializeField] GameObject BG_Front = null;
   [SerializeField] GameObject Star = null;

   int iHpMax;
   public int iHpNow;
   int iAttack;
   int iMagic;

   // Setup
   public void SetPlayerDataUI (GameBattle2.PLAYER_DATA playerData)
   {
      iHpMax = playerData.maxHp;
      iHpNow = playerData.hp;
      // This is a float division, so a max HP of 0 yields NaN or infinity rather than an
      // exception.
      Gauge_HP.fillAmount = (float)iHpNow / (float)iHpMax;
      Label_HPNumMax.text = iHpMax.ToString();
      Label_HPNumNow.text = iHpNow.ToString();
   }

   public void Setgb2PlayerUnitUI (gb2PlayerUnit[] unitList)
   {
      iAttack = iMagic = 0;
      // Thumbnail slots match units by index, so more units than UnitThumTex entries throws
      // IndexOutOfRangeException.
      for(int uNum=0;uNum < unitList.Length;uNum++) {
         iAttack += unitList[uNum].baseAttack;
         iMagic += unitList[uNum].baseMagic;
         UnitThumTex[uNum].mainTexture = unitList[uNum].thumUnitTexture;
      }
      Label_AttackNum.text = iAttack.ToString();
      Label_MagicNum.text = iMagic.ToString();
   }

   public void SetStatusUI (bool bSelect, int _iHpNow)
   {
      //  選択時の処理
      if(bSelect) {
         iHpNow =_iHpNow;
         Gauge_HP.fillAmount = (float)iHpNow / (float)iHpMax;
         Label_HPNumNow.text = iHpNow.ToString();
      }


     // Btn表示初期化
     BtnBattleNow.SetActive(false);
     BtnChangeParty.SetActive(false);
	  BtnDown.SetActive(false);
	  
	  BG_Front.SetActive(false);
	  Star.SetActive(false);
	 
   // btn表示処理
     if(iHpNow <= 0) {
        BtnDown.SetActive(true);
        BG_Front.SetActive(true);
     } else if(bSelect){
        BtnBattleNow.SetActive(true);
        Star.SetActive(true);
     } else {
        BtnChangeParty.SetActive(true);
     }

   }
}
