/*
 * Fills one reward slot from an AssetData: the asset's category decides which icon and which label
 * to switch on, and the asset's count or id fills them in. Monster rewards load a texture through
 * AssetManager instead of showing a sprite.
 */
using UnityEngine;

public class NGUIBattlecolosseumResult_RewardItem3 : MonoBehaviour
{
    [SerializeField] private UISprite sprIcon_Gold	 = null;
    [SerializeField] private UISprite sprIcon_Star	 = null;
    [SerializeField] private UISprite sprIcon_GachaPt = null;
    [SerializeField] private UISprite sprIcon_GachaTicket = null;
    [SerializeField] private UITexture texIcon		 = null;
    [SerializeField] private UILabel lblText		 = null;
    [SerializeField] private UILabel lblTextGold	 = null;

    public void SetData(AssetData _assetData, string _name = "NGUIBattlecolosseumResult_RewardItem3")
    {
        _assetData.DumpLog();

        this.name = _name;

        // Only the objects for the matched category are switched on; a category with no case
        // leaves the slot unchanged apart from the GameObject's new name.
        switch (_assetData.AssetCategoryId)
        {
            case AssetData.CATEGORY.MONSTER:
                ChangeMonsterIcon(texIcon, _assetData.AssetValue);
                texIcon.gameObject.SetActive(true);
                lblText.gameObject.SetActive(false);
                break;
            case AssetData.CATEGORY.GACHA_TICKET:
                sprIcon_GachaTicket.gameObject.SetActive(true);
                lblText.gameObject.SetActive(true);
                lblText.text = "x" + _assetData.AssetNum.ToString();
                break;
            case AssetData.CATEGORY.STAR_PIECE:
                sprIcon_Star.gameObject.SetActive(true);
                lblText.gameObject.SetActive(true);
                lblText.text = "x" + _assetData.AssetNum.ToString();
                break;
            case AssetData.CATEGORY.GAME_MONEY:
                sprIcon_Gold.gameObject.SetActive(true);
                lblTextGold.gameObject.SetActive(true);
                // N0 adds group separators and no decimals, so 12345 shows as 12,345 under an
                // English culture.
                lblTextGold.text = _assetData.AssetNum.ToString("N0");
                break;
            case AssetData.CATEGORY.FRIEND_POINT:
                sprIcon_GachaPt.gameObject.SetActive(true);
                lblText.gameObject.SetActive(true);
                // Friend points show the bare number, without the x prefix used for tickets and
                // star pieces.
                lblText.text = _assetData.AssetNum.ToString();
                break;
        }
    }

    private void ChangeMonsterIcon(UITexture _tex, int _id)
    {
        // The id is zero-padded to four digits, so id 7 loads MonsterIcon_0007 from
        // Images/MonsterIcons.
        string resName = "Images/MonsterIcons/MonsterIcon_" + string.Format("{0:0000}", _id);
        Texture resTexture = AssetManager.LoadTexture(resName);
        _tex.mainTexture = resTexture;
    }
}
