// The admin tool scene: Admin with its input fields, rank-row prefabs and opponent cards (with the
// card database and player the cards read), and the login objects.
using UnityEngine;
using UnityEngine.UI;
using ALL = CardManager.ALL_CARDS;

namespace Host
{
	public static class AdminScene
	{
		public static void Build()
		{
			LoginScene.Build();
			var player = Scene.Add<PlayerManager>();
			Scene.Add<CardManager>().MAXIMUM_CARD_NUMBER = (int)ALL.TREASURE_GOBLIN_LVL_3;
			var admin = Scene.Add<Admin>();
			admin.GEMS_RETURN_COUNT = admin.ARENA_VALOR_RETURN_COUNT = 100;
			admin.FromPosition_Input = Scene.Add<InputField>("FromPosition_Input", admin.transform);
			admin.FromPosition_Input.text = "0";
			Transform deck = Scene.Object("OponentDeck", admin.transform).transform;
			for (int i = 1; i <= player.MAX_DECK_SIZE; i++)
				admin.OponentCards_UI.Add(GameScene.CardObject("OponentCard_" + i, deck, ALL.RAT_LVL_0));
			var row = Scene.Prefab<Admin_RankEntry>();
			row.Choose = GameScene.Btn("Choose", row.transform, row.ChooseClicked);
			admin.Rank_Entry = row.gameObject;
			admin.GuildRank_Entry = Scene.Prefab<GuildMember_Ranking_Entry>().gameObject;
		}
	}
}
