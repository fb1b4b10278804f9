// The game scene as its scene file would build it: the objects that hold the game's components,
// named after them, with their prefabs, lists and inspector values.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class GameScene
	{
		public static void Build()
		{
			LoginScene.Build();
			var stats = Scene.Add<StatsManager>();
			stats.KilledEnemies = Scene.Add<Stat_Int>("KilledEnemies", stats.transform);
			stats.LootedGold = Scene.Add<Stat_Int>("LootedGold", stats.transform);
			stats.LootedGems = Scene.Add<Stat_Int>("LootedGems", stats.transform);
			stats.KeysFound = Scene.Add<Stat_Int>("KeysFound", stats.transform);
			stats.Dungeon5Beaten = Scene.Add<Stat_Bool>("Dungeon5Beaten", stats.transform);
			stats.Dungeon10Beaten = Scene.Add<Stat_Bool>("Dungeon10Beaten", stats.transform);
			stats.Dungeon15Beaten = Scene.Add<Stat_Bool>("Dungeon15Beaten", stats.transform);
			Scene.Object("Labels", stats.transform);

			var trade = Scene.Add<TradeManager>();
			trade.TradeCanvas_GO = Scene.Object("TradeCanvas", null, false);
			trade.MainMenuCanvas_GO = Scene.Object("MainMenuCanvas");
			Scene.Add<TradeEntry>("TradeEntry", trade.TradeCanvas_GO.transform);
			Scene.Add<GoodieTimer_Text>();
			var status = Scene.Add<ChatStatus_Entry>();
			status.Online_Playing_Color = Color.green;
			status.Online_Chatting_Color = Color.yellow;
			status.Offline_Color = Color.red;
			Scene.Add<Guild_Ranking_Entry>();
		}
	}
}
