// Stand-in of the game's server: the album and gacha side's web pages. The gacha screen (GUIGachaWeb) shows the
// server's pages in its web view: the top lists the gachas, each with the PlayGacha event its button sends back (a series: three draws)
// to the game, and a link to the shop (MoveShop); a result page the monsters of one draw and a link back to the top (MoveGacha); the history page the player's draws, newest first.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using static GameServer.ServerState;

namespace GameServer
{
	public static partial class Handlers
	{
		// the page's body for a gacha page (null for any other page); p is null when the page was asked for unsigned
		public static string GachaPage(Player p, string path, Func<string, string> query)
		{
			Func<JObject, string> row = h => "<li>" + (string)Master(MonsterM, "monsterId", (int)h["assetValue"])["monsterName"]
				+ " (" + h["createTime"] + ")</li>";
			var draws = p == null ? new JObject[0] : p.GachaHistory.Concat(p.GachaHistoryNormal).OrderByDescending(h => (int)h["gachaUserHistoryId"]).ToArray();
			if (path.EndsWith("/gacha/GachaTopView") || path.EndsWith("/gacha/GachaTopNormal") || path.EndsWith("/gacha/GachaTopRare"))
				return "<h1>ガチャ</h1><ul>" + string.Concat(GachaThemes.Select(t => "<li><a data-event='" + new JObject { ["Tag"] = "PlayGacha", ["Id"] = t.Id.ToString(),
					["Num"] = (t.Category == GACHA_CATEGORY_EVENT ? 3 : 1).ToString(), ["Category"] = t.Category.ToString(), ["Price"] = t.Price.ToString(), ["PriceType"] = t.PriceType.ToString() }.ToString(Newtonsoft.Json.Formatting.None)
					+ "'>" + (t.Category == GACHA_CATEGORY_NORMAL ? "ノーマルガチャ" : t.Category == GACHA_CATEGORY_RARE ? "レアガチャ" : "シリーズガチャ") + " " + t.Price
					+ (t.PriceType == GACHA_PRICE_STAR ? "スターピース" : "ガチャpt") + "</a></li>")) + "<li><a data-event='{\"Tag\":\"MoveShop\"}'>ショップ</a></li></ul>";	// (the way to the shop: the page's MoveShop)
			if (path.EndsWith("/gacha/GachaResultView"))
				return "<h1>ガチャ結果</h1><ul>" + string.Concat(draws.Where(h => (string)h["gachaPlayId"] == query("gachaPlayId")).Reverse().Select(row))
					+ "<li><a data-event='{\"Tag\":\"MoveGacha\"}'>ガチャトップへ</a></li></ul>";
			if (path.EndsWith("/gacha/UserGachaHistory"))
				return "<h1>ガチャ履歴</h1><ul>" + string.Concat(draws.Select(row)) + "</ul>";
			return null;
		}
	}
}
