// Stand-in of the game's server: the state that the monster and gacha jobs add: the gachas one can
// draw (a rare one for star pieces, a normal one for gacha points, a series one), the normal draws'
// history.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class GachaTheme
	{
		public int Id, Category, PriceType, Price;
		public int[] Monsters;
	}

	public partial class Player
	{
		public List<JObject> GachaHistoryNormal = new List<JObject>();
	}

	public partial class ServerState
	{
		// GachaData.GACHA_CATEGORY: 1 normal, 2 rare, 4 event (a series); GACHA_PRICE: 1 star pieces, 2 gacha points
		public const int GACHA_CATEGORY_NORMAL = 1, GACHA_CATEGORY_RARE = 2, GACHA_CATEGORY_EVENT = 4;
		public const int GACHA_PRICE_STAR = 1, GACHA_PRICE_FRIEND = 2;
		public const int GACHA_NORMAL_THEME_ID = 2, GACHA_SERIES_THEME_ID = 3;
		public static readonly GachaTheme[] GachaThemes = {
			new GachaTheme { Id = GACHA_THEME_ID, Category = GACHA_CATEGORY_RARE, PriceType = GACHA_PRICE_STAR, Price = GACHA_PRICE, Monsters = GachaMonsters },
			new GachaTheme { Id = GACHA_NORMAL_THEME_ID, Category = GACHA_CATEGORY_NORMAL, PriceType = GACHA_PRICE_FRIEND, Price = 10, Monsters = new[] { 1, 3 } },
			new GachaTheme { Id = GACHA_SERIES_THEME_ID, Category = GACHA_CATEGORY_EVENT, PriceType = GACHA_PRICE_FRIEND, Price = 10, Monsters = new[] { 2, 3 } },
		};
	}
}
