/*
 * Tests of the map, battle and crusade flow on the dev-A account. Player writes a fresh server's
 * player state: tutorial done, deck and collection from one list, highest map level, one
 * difficulty per level, and meat. Fight starts the game, opens the map, selects a level, swaps in
 * a given enemy line-up and presses Battle. Tests then end turns by click or by calling
 * GameManager directly, and read the GameManager, MapManager and PlayerManager instances along
 * with the server's balances and data. Crusader instead builds a guild through shared groups and
 * opens the guild screen, where crusade stages start battles.
 */
using System.Linq;
using PlayFab;
using UnityEngine;
using Xunit;
using ALL = CardManager.ALL_CARDS;

public class BattleTests
{
	static string Run(string line) { return TestGame.Run(line); }
	static GameManager Game { get { return GameManager.instance; } }
	static MapManager Map { get { return MapManager.instance; } }

	// A player past the tutorial, with his deck, map progress and meat.
	static PlayFabPlayer Player(string deck, int maxLevel = 1, string diff = "", int meat = 50)
	{
		// DiffReached holds one difficulty per level, separated by ";": 1 is Normal, 2 Nightmare,
		// 3 Hell and 0 not yet beaten. FO is the meat balance.
		return TestGame.Set(TestGame.NewServer("dev-A"), "IsTutorialDone=1", "PlayerCards_Deck=" + deck, "PlayerCards_All=" + deck, "MaxMapLevel_reached=" + maxLevel, "DiffReached=" + diff, "FO=" + meat);
	}

	// Opens the level and fights it, against the given line-up where one is given.
	static void Fight(int level, params ALL[] enemies)
	{
		TestGame.Start("dev-A");
		Run("click MM_Explore");
		Run("call MapManager SetLevelInfo " + level);
		// The line-up replaces the deck that SetLevelInfo just loaded, so it has to sit between
		// SetLevelInfo and BattleClicked.
		if (enemies.Length > 0)
		{
			PlayerManager.instance.EnemyCards_Deck.Clear();
			PlayerManager.instance.EnemyCards_Deck.AddRange(enemies.Select(e => (int)e));
		}
		Run("call MapManager BattleClicked");
	}

	[Fact]
	public void OpeningALevelFillsItAndOnlyTheNextDifficultyIsPlayable()
	{
		Player("5;", 2, "1;");
		TestGame.Start("dev-A");
		Run("call MapManager SetLevelInfo 1");
		Assert.Equal(new[] { 37, 33 }, PlayerManager.instance.EnemyCards_Deck);
		Assert.Equal("+100", Map.GoldTribute_text.text);
		Assert.True(Map.Normal_DiffDone.activeSelf);
		Assert.False(Map.Nightmare_DiffDone.activeSelf);
		// With no difficulty chosen Battle stays off. Nightmare, one step above the Normal already
		// done, turns it on, and Hell, two steps above, turns it off again.
		Assert.False(Map.Battle_Button.interactable);
		Run("call MapManager DifficulitySelected 2");
		Assert.Equal(2, Map.DiffChosen);
		Assert.True(Map.Battle_Button.interactable);
		Run("call MapManager DifficulitySelected 3");
		Assert.False(Map.Battle_Button.interactable);
	}

	[Fact]
	public void AWonBattlePaysAndSavesTheProgress()
	{
		PlayFabPlayer p = Player("5;12;13;19;");
		int gold = p.VirtualCurrency["GO"];
		Fight(1);
		int reward = Map.GoldReward, exp = Map.ExpReward;
		// A battle costs 5 meat, so 50 becomes 45.
		Assert.Equal(45, p.VirtualCurrency["FO"]);
		Assert.Equal(196, Game.TotalPlayerHP);
		Assert.Equal(42, Game.TotalEnemyHP);
		Assert.Equal(-1, Game.PlayerInFightParagonLevel);
		// The first end turn leaves the fight going and the second wins it, returning to the map.
		Run("click Battle_EndTurn");
		Assert.True(Game.Fighting);
		Run("click Battle_EndTurn");
		Assert.False(Game.Fighting);
		Assert.True(Map.Canvas_Map.activeSelf);
		Assert.False(Map.Canvas_Battle.activeSelf);
		Assert.Equal(gold + reward, p.VirtualCurrency["GO"]);
		// 100 experience lifts level 1 to 2 and the rest is kept. The win also appends a
		// SKELETON_LVL_1 to the collection.
		Assert.Equal((2, exp - 100), (PlayerManager.instance.Level, PlayerManager.instance.Exp));
		Assert.Equal((int)ALL.SKELETON_LVL_1, PlayerManager.instance.PlayerCards_All.Last());
		// Level 1 is saved as Normal and level 2 opens at 0.
		Assert.StartsWith("1;0;", p.Data["DiffReached"].Value);
		Run("quit");
		// Quits and waits before restarting, so the assertions below read the progress as loaded
		// back from the server.
		Run("wait 0.1");
		TestGame.Start("dev-A");
		Assert.Equal(2, PlayerManager.instance.MaxMapLevel_reached);
		Assert.Equal(1, Map.TotalStars);
		Assert.True(Map.MapButtons[1].button.interactable);

		// a level beaten on Hell, won again on Normal once the tribute's refresh enables Battle, stays Hell
		TestGame.Set(p, "DiffReached=3;");
		TestGame.Start("dev-A");
		Run("click MM_Explore");
		Run("call MapManager SetLevelInfo 1");
		Run("click MapManager.TributeCollect_Button");
		Run("click MapManager.Battle_Button");
		Run("click Battle_EndTurn");
		Run("click Battle_EndTurn");
		Assert.StartsWith("3;0;", p.Data["DiffReached"].Value);
	}

	[Fact]
	public void TooLittleMeatOpensTheShopAndTakesNothing()
	{
		// 4 meat is below the 5 a battle takes, so the shop opens, no fight starts and the balance
		// is untouched.
		PlayFabPlayer p = Player("5;", meat: 4);
		Fight(1);
		Assert.False(Game.Fighting);
		Assert.True(Map.Canvas_Shop.activeSelf);
		Assert.Equal(4, p.VirtualCurrency["FO"]);
	}

	[Fact]
	public void ALostBattleOffersTheLastStandWhichRevivesOrEndsWithoutReward()
	{
		// A one-card deck fights level 3, and the 5 gems cover one Last Stand at 3.
		PlayFabPlayer p = Player("1;", 3, "1;1;");
		p.VirtualCurrency["GE"] = 5;
		Fight(3);
		int gold = p.VirtualCurrency["GO"];
		Run("click Battle_EndTurn");
		Run("click Battle_EndTurn");
		// Losing opens the Last Stand panel with the tank slot empty, and further end turns leave
		// the enemy untouched while the panel is open.
		Assert.True(GUIManager.instance.UI_LastStandPanel.activeSelf);
		Assert.Null(Game.Card_Tank);
		int enemy = Game.Card_Tank_Enemy.Health;
		Run("click Battle_EndTurn");
		Assert.Equal(enemy, Game.Card_Tank_Enemy.Health);
		Run("click GUIManager.LastStand_Gem_Button");
		// The revive takes 3 gems (5 to 2), raises the next price to 6 and brings the tank back at
		// 14 health.
		Assert.Equal(2, p.VirtualCurrency["GE"]);
		Assert.Equal(6, GUIManager.instance.LastStandGemPrice);
		Assert.Equal(14, Game.Card_Tank.Health);
		Run("click Battle_EndTurn");
		Run("click Battle_EndTurn");
		Assert.True(GUIManager.instance.UI_LastStandPanel.activeSelf);
		// Declining ends the fight with no gold, keeps level 3 at 0 and clears the enemy tank.
		Run("click LastStand_Decline_Button");
		Assert.False(Game.Fighting);
		Assert.True(Map.Canvas_Map.activeSelf);
		Assert.Equal(gold, p.VirtualCurrency["GO"]);
		Assert.Equal(0, Map.DiffReached[2]);
		Assert.Null(Game.Card_Tank_Enemy);
	}

	[Fact]
	public void TributePaysTheLevelsPassedForMeat()
	{
		PlayFabPlayer p = Player("5;", 3, "1;1;", meat: 15);
		TestGame.Start("dev-A");
		// With the highest level at 3, one collection costs 10 meat (15 to 5) and pays 201 gold
		// over the starting 1000, plus 41 experience. The second click changes nothing.
		Run("call MapManager TributeCollectClicked 1");
		Assert.Equal(5, p.VirtualCurrency["FO"]);
		Assert.Equal(1000 + 201, p.VirtualCurrency["GO"]);
		Assert.Equal(41, PlayerManager.instance.Exp);
		Run("call MapManager TributeCollectClicked 1");
		Assert.Equal(5, p.VirtualCurrency["FO"]);
		Assert.Equal(1201, p.VirtualCurrency["GO"]);
	}

	[Fact]
	public void RefreshMapCountsStarsChestsButtonsAndTribute()
	{
		Player("5;", 4, "3;3;3;3;3;2;", meat: 9);
		TestGame.Start("dev-A");
		Run("click MM_Explore");
		// Stars are summed from DiffReached: five levels at 3 and one at 2 make 17, and button 5
		// shows two stars.
		Assert.Equal(17, Map.TotalStars);
		Assert.True(Map.MapButtons[5].Star2.activeSelf);
		Assert.False(Map.MapButtons[5].Star3.activeSelf);
		// With the highest level at 4 only the first four level buttons are open. Chest 0 is
		// unlocked, while chest 1 needs 30 stars.
		Assert.True(Map.MapButtons[3].button.interactable);
		Assert.False(Map.MapButtons[4].button.interactable);
		Assert.True(Map.ChestsButtons[0].button.interactable);
		Assert.False(Map.ChestsButtons[1].button.interactable);
		Assert.Equal("17/30", Map.ChestsButtons[1].StarsNeeded_Text.text);
		// The tribute stands at 301 gold, but its button is off with 9 meat, less than the 10 it
		// took in the test above.
		Assert.Equal(1 + 300, (int)Map.TributeTotal_Gold);
		Assert.False(Map.TributeCollect_Button.interactable);
		Assert.True(Map.Battle_Button.interactable);
	}

	// A guild member at crusade 1 whose guild has opened stage 3, on the guild screen.
	static (PlayFabPlayer, SharedGroup) Crusader()
	{
		// The connections group maps the player to the master. The guild group, named as the
		// master id plus "_guild", lists both and has opened crusade 3.
		PlayFabPlayer p = TestGame.Set(Player("24;24;24;24;"), "CrusadeReached=1");
		string master = TestGame.Server.AddPlayer().PlayFabId;
		TestGame.Group("GuildConnections_Shared", "", p.PlayFabId + "=" + master);
		SharedGroup guild = TestGame.Group(master + "_guild", p.PlayFabId + " " + master, "Guild_Crusade=3");
		TestGame.Start("dev-A");
		Run("call GuildManager GoToGuildClicked");
		return (p, guild);
	}

	[Fact]
	public void APlayableCrusadeStageIsFoughtAndAWinIsSavedToTheGuild()
	{
		var (p, guild) = Crusader();
		// Stage 3 starts no fight for a player at crusade 1, while stage 2 starts one at paragon 2
		// for 5 meat.
		Run("call CrusadeLevelButton_3 Clicked");
		Assert.False(Game.Fighting);
		Run("call CrusadeLevelButton_2 Clicked");
		Assert.True(Game.Fighting);
		Assert.Equal(2, Game.EnemyParagonLevel);
		Assert.Equal(15, Game.Card_Tank_Enemy.Health_Max);
		Assert.Equal(45, p.VirtualCurrency["FO"]);
		// One end turn wins: CrusadeReached goes to 2 both in PlayerManager and in the guild
		// group's CrusadeReached_ key. The guild screen returns with stage 3 open, and map
		// progress stays at 1.
		Run("click Battle_EndTurn");
		Assert.False(Game.Fighting);
		Assert.Equal(2, PlayerManager.instance.CrusadeReached);
		Assert.Equal("2", guild.Data["CrusadeReached_" + p.PlayFabId].Value);
		Assert.True(GuildManager.instance.Guild_Canvas.activeSelf);
		Assert.True(Object.FindObjectsOfType<CrusadeLevelButton>().Single(b => b.Level == 3).button.interactable);
		Assert.Equal(1, PlayerManager.instance.MaxMapLevel_reached);
	}

	[Fact]
	public void CardInfoInBattleShowsTheEnemysParagonAndNoLevelUp()
	{
		Crusader();
		Run("call CrusadeLevelButton_2 Clicked");
		// Opens the info panel of the enemy tank's card.
		Run("call GameManager.Card_Tank_Enemy ShowCardClicked");
		Assert.True(CardManager.instance.CardInfo_Canvas.activeSelf);
		// The enemy's paragon 2 is shown and the level-up button is hidden for it.
		Assert.True(GUIManager.instance.Paragon_CardInfo_GO.activeSelf);
		Assert.Equal("2", GUIManager.instance.ParagonAmount_CardInfo_Text.text);
		Assert.False(CardManager.instance.LevelUP_Button.activeSelf);
		Assert.Equal(ALL.RAT_LVL_0, CardManager.instance.Info_Card.Card_ID);
	}

	[Fact]
	public void CardsHitTheCardFacingThemButATauntingOneFirst()
	{
		Player("12;12;12;");
		// Three player cards face four rats. After one turn the three rats facing a card are at 4
		// health, the fourth keeps 14, and the tank has lost two hits of 2.
		Fight(1, ALL.RAT_LVL_0, ALL.RAT_LVL_0, ALL.RAT_LVL_0, ALL.RAT_LVL_0);
		Game.EndTurnClicked();
		Assert.Equal(new[] { 4, 4, 4, 14 }, new[] { Game.Card_Tank_Enemy, Game.Card_1_Enemy, Game.Card_2_Enemy, Game.Card_3_Enemy }.Select(c => c.Health));
		Assert.Equal(70 - 2 - 2, Game.Card_Tank.Health);
		// Once Card_3_Enemy taunts it is hit first, so it and Card_2_Enemy die and Card_1_Enemy is
		// left at 4.
		Game.Card_3_Enemy.Taunt = true;
		Game.EndTurnClicked();
		Assert.Null(Game.Card_3_Enemy);
		Assert.Null(Game.Card_2_Enemy);
		Assert.Equal(4, Game.Card_1_Enemy.Health);
	}

	[Fact]
	public void QueuedAndReadyAbilitiesAreCastAndCooldownsCountDown()
	{
		Player(((int)ALL.DEATHKNIGHT_LVL_1) + ";");
		Fight(1, ALL.RAT_LVL_0, ALL.DEATHKNIGHT_LVL_1);
		Card dk = Game.Card_Tank, foe = Game.Card_1_Enemy;
		// A counter of 0 makes the foe cast on the next turn.
		foe.AbilityCounter = 0;
		Game.EndTurnClicked();
		Assert.Null(Game.Card_Tank_Enemy);
		// The enemy rat dies and the knight takes two hits of 18. A cast sets the counter to 3 and
		// each later turn lowers it by one, so the foe stands at 3 and the knight has fallen to 2.
		Assert.Equal(126 - 18 - 18, dk.Health);
		Assert.Equal(2, dk.AbilityCounter);
		Assert.Equal(3, foe.AbilityCounter);
		dk.AbilityCounter = 0;
		// With its counter at 0 the button queues the knight's cast for the turn. The knight gains
		// 18 while losing 18, the foe takes two hits of 18, and the queue flag is cleared.
		dk.AbilityButtonClicked();
		Game.EndTurnClicked();
		Assert.Equal(90 + 18 - 18, dk.Health);
		Assert.Equal(126 - 18 - 18, foe.Health);
		Assert.Equal(3, dk.AbilityCounter);
		Assert.Equal(2, foe.AbilityCounter);
		Assert.False(dk.QueuedToCastAbility);
	}

	[Fact]
	public void AReserveCardTakesADeadCardsSlotAndHellAllowsOneCasualty()
	{
		// Five cards fill four slots and leave one in reserve, and Hell is chosen on level 1.
		PlayFabPlayer p = Player("1;1;24;24;24;", 2, "2;");
		TestGame.Start("dev-A");
		Run("call MapManager SetLevelInfo 1");
		Run("call MapManager DifficulitySelected 3");
		Run("call MapManager BattleClicked");
		// The executed tank's slot is filled by the reserve, a WARRIOR_LVL_3. With no reserve
		// left, Card_1's slot stays empty.
		Game.Card_Tank.Execute();
		Assert.Equal(ALL.WARRIOR_LVL_3, Game.Card_Tank.Card_ID);
		Game.Card_1.Execute();
		Assert.Null(Game.Card_1);
		// Two casualties are more than Hell allows, so the win pays no gold (1000 stays) and level
		// 1 stays at 2.
		Assert.Equal(2, Game.PlayerCasualties);
		Run("click Battle_EndTurn");
		Assert.False(Game.Fighting);
		Assert.Equal(1000, p.VirtualCurrency["GO"]);
		Assert.Equal(2, Map.DiffReached[0]);
	}

	[Fact]
	public void APhoenixReflectsHalfTheHitUntouchedByTheLizzardsDoubling()
	{
		Player(((int)ALL.LIZZARD_LVL_3) + ";");
		Fight(1, ALL.PHOENIX_LVL_1);
		Card lizzard = Game.Card_Tank;
		// Set so that the reflected damage goes back to the lizzard.
		Game.CardWhichIsAttacking = lizzard;
		Game.Card_Tank_Enemy.TakeHealth(lizzard.Damage);
		Assert.Equal(147 - 50, Game.Card_Tank_Enemy.Health);
		// The phoenix at 147 takes the lizzard's 50. The lizzard loses 25 / 2 / 2, which is 6 in
		// integer division, and ends at 169.
		Assert.Equal(175 - 25 / 2 / 2, lizzard.Health);
	}
}
