// Stand-in of the game's server: the master rows of the tutorial — the monsters that the game's own
// tutorial battle (battleData.setTutorial1Data) sets as the party (1, 4, 7, 496, 498) and as the enemies
// (10, 14, 60, 62, 92, 100), which the client looks up in its monster master.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class ServerState
	{
		public static readonly JObject[] TutorialMonsterM = new[] {
			new { id = 4, name = "ミズタマン", attribute = 2 }, new { id = 7, name = "カゼフクロン", attribute = 3 },
			new { id = 10, name = "スライムン", attribute = 1 }, new { id = 14, name = "コウモリン", attribute = 5 },
			new { id = 60, name = "オオカミン", attribute = 3 }, new { id = 62, name = "イワトカゲン", attribute = 2 },
			new { id = 92, name = "ヨロイガニン", attribute = 2 }, new { id = 100, name = "モリノヌシ", attribute = 3 },
			new { id = 496, name = "ヒノトリン", attribute = 1 }, new { id = 498, name = "ヒカリン", attribute = 4 },
		}.Select(m => J("monsterId", m.id, "monsterName", m.name, "rare", 2, "attribute", m.attribute, "tribe", 1, "hp", 300, "hpMax", 900, "attack", 60,
			"attackMax", 300, "magic", 40, "magicMax", 200, "cost", 4, "maxLevel", 20, "price", 200, "fusionExp", 200, "autoSkillId", 1, "actionSkillId", 1,
			"experienceType", 1, "evolutionStep", 1, "size", 1)).ToArray();
	}
}
