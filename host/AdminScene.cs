// The admin tool scene: Admin with its input fields, rank-row prefabs and opponent cards (with the
// card database and player the cards read), and the login objects.
using System.Linq;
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
			admin.Rank_Entry = Scene.Prefab<Admin_RankEntry>().gameObject;
			admin.GuildRank_Entry = Scene.Prefab<GuildMember_Ranking_Entry>().gameObject;
			Scene.FillEmptySlots(new[] { admin.Rank_Entry, admin.GuildRank_Entry });
			var row = admin.Rank_Entry.GetComponent<Admin_RankEntry>();
			row.Choose.onClick.AddListener(row.ChooseClicked);
			GameScene.EmptyLists(EngineLoop.SceneRoots().Concat(new[] { admin.Rank_Entry, admin.GuildRank_Entry }));
		}
	}
}
