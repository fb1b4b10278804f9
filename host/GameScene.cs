// The game scene as its scene file would build it: the objects that hold the game's components,
// named after them, with their prefabs, lists and inspector values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using BrivaVia;
using CompleteProject;
using ALL = CardManager.ALL_CARDS;

namespace Host
{
	public static class GameScene
	{
		/// <summary>
		/// Caches one prefab per Card field ending in "_Effect", shared by every card Dress builds.
		/// It is cleared at each Build so a rebuilt scene starts fresh.
		/// </summary>
		static readonly Dictionary<string, GameObject> effects = new Dictionary<string, GameObject>();

		public static void Build()
		{
			// The login objects are built first; everything below is added after them.
			LoginScene.Build();
			effects.Clear();

			// Each stat object is named after the StatsManager field it fills and is parented
			// under the manager.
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

			// Screens (canvases) shared by the managers and the tutorial
			Transform mm = trade.MainMenuCanvas_GO.transform;
			// DeckCanvas and DrawCanvas are children of the main menu canvas; MapCanvas and
			// BattleCanvas are created at the root.
			GameObject map = Scene.Object("MapCanvas", null, false), battle = Scene.Object("BattleCanvas", null, false), deck = Scene.Object("DeckCanvas", mm);
			GameObject train = Scene.Object("TrainCanvas", null, false), info = Scene.Object("CardInfoCanvas", null, false), draw = Scene.Object("DrawCanvas", mm);
			GameObject daily = Scene.Object("DailyCanvas", mm), gemTasks = Scene.Object("GemRewardsCanvas", mm), evolve = Scene.Object("EvolutionCanvas", null, false);
			GameObject shop = Scene.Object("ShopCanvas", null, false), effectsCanvas = Scene.Object("EffectsCanvas");

			// Managers, each on its own object; popups start hidden
			var player = Scene.Add<PlayerManager>();
			// The three extra currencies are built by LoginScene.NewCurrency and parented under
			// the player object.
			player.Dust_Currency = LoginScene.NewCurrency("Dust", "DU", player.transform);
			player.Ticket_Currency = LoginScene.NewCurrency("Ticket", "TI", player.transform);
			player.BuddyCoins_Currency = LoginScene.NewCurrency("BuddyCoins", "BC", player.transform);
			Scene.Add<PlayfabManager>();
			var cards = Scene.Add<CardManager>();
			var gui = Scene.Add<GUIManager>();
			var mapManager = Scene.Add<MapManager>();
			var game = Scene.Add<GameManager>();
			var friends = Scene.Add<FriendsManager>();
			var guild = Scene.Add<GuildManager>();
			var chat = Scene.Add<ChatClientPhotonManager>();
			chat.PhotonAppID = "guild-chat";
			var tutorial = Scene.Add<TutorialManager>();
			var heirloom = Scene.Add<HeirloomPanel>();
			Scene.Add<InventoryManager>();
			Scene.Add<ArenaManager>();
			Scene.Add<DungeonManager>();
			// The four popups are added and assigned first, then deactivated by the loop below, so
			// GUIManager still holds references to the hidden objects.
			gui.PromptPanelWindow = Scene.Add<PromptPanel>();
			gui.VideoAdPanel = Scene.Add<PromptPanel>("VideoAdPanel");
			gui.PlayerDeckInfoWindow = Scene.Add<PlayerDeckInfo>();
			gui.BazaarPrompt = Scene.Add<BazaarPromptWindow>();
			foreach (Component popup in new Component[] { gui.PromptPanelWindow, gui.VideoAdPanel, gui.PlayerDeckInfoWindow, gui.BazaarPrompt })
				popup.gameObject.SetActive(false);
			gui.PanelRedeem = Scene.Add<CodeRedeemerPanel>();
			gui.inApp_Unity = Scene.Add<Purchaser2>();
			// Six gem package sizes, in ascending order.
			gui.inApp_Unity.gemsAmounts = new[] { 100, 550, 1200, 2500, 6500, 14000 };
			friends.SendFriendshipRequestWindow = Scene.Add<SendFriendshipRequestPanel>();
			// The referral tiers pair count with reward. For i = 3, the element at index 2 needs 3
			// referrals and pays 30 gems.
			for (int i = 1; i <= 5; i++)
			{
				friends.ReferalRewards.Add(Scene.Add<ReferralReward>("ReferralReward_" + i, friends.transform));
				friends.ReferalRewards[i - 1].ReferralsNeeded = i;
				friends.ReferalRewards[i - 1].Gems = new[] { 10, 20, 30, 50, 100 }[i - 1];
			}
			Scene.Add<ChartboostAdManager>();
			Scene.Add<LantelinLauncher>();

			// Card database and pack odds
			cards.MAXIMUM_CARD_NUMBER = (int)ALL.TREASURE_GOBLIN_LVL_3;
			// Five-packs cost 4.5 single packs for gold (2250 = 4.5 × 500) and gems (135 = 4.5 ×
			// 30), and exactly 5 for tickets.
			cards.GOLD_PACK1_PRICE = 500; cards.GOLD_PACK5_PRICE = 2250;
			cards.DIAMOND_PACK1_PRICE = 30; cards.DIAMOND_PACK5_PRICE = 135;
			cards.TICKET_PACK1_PRICE = 1; cards.TICKET_PACK5_PRICE = 5;
			// The rarity counts give 6 cards in a gold pack (3+2+1), 7 in a gem pack (1+3+2+1) and
			// 6 in a ticket pack (3+2+1).
			cards.GOLDPACK_COMMONS_COUNT = 3; cards.GOLDPACK_UNCOMMONS_COUNT = 2; cards.GOLDPACK_RARES_COUNT = 1;
			cards.GEMPACK_UNCOMMONS_COUNT = 1; cards.GEMPACK_RARES_COUNT = 3; cards.GEMPACK_EPICS_COUNT = 2; cards.GEMPACK_LEGENDARIES_COUNT = 1;
			cards.TICKETPACK_UNCOMMONS_COUNT = 3; cards.TICKETPACK_RARES_COUNT = 2; cards.TICKETPACK_EPICS_COUNT = 1;
			cards.CardInfo_Canvas = info;
			cards.Info_Card = CardObject("Info_Card", info.transform, ALL.SKELETON_LVL_0);
			// Kept in a local so the tutorial's Info_LevelUp below points at this same button.
			Button levelUp = Btn("LevelUP_Button", info.transform, cards.LevelUPClicked);
			cards.LevelUP_Button = levelUp.gameObject;
			// The battle card prefab is dressed like the scene cards and also gets a PlayMakerFSM
			// component.
			game.CardPrefab = Prefab<Card>("Card", c => Dress(c).gameObject.AddComponent<PlayMakerFSM>()).gameObject;

			// Main menu: gates, packs, wheel, bazaar, tasks, sign-in track, bonus labels
			gui.MM_Canvas = mm.gameObject;
			gui.DeckCanvas = deck;
			gui.upgradeCanvas = train;
			gui.EvolutionCanvas = evolve;
			gui.Card_Obtained = CardObject("Card_Obtained", effectsCanvas.transform, ALL.SKELETON_LVL_0);
			gui.HeirloomWindow = heirloom;
			gui.HallOfFameEntryPrefab = Prefab<HallOfFame_Entry>("HallOfFame_Entry").gameObject;
			// Builds 24 labels: Sale_Text_1..6 and Referral_Text_1..6, each plain and "_OT". Each
			// Text sits under its "_Banner" object and goes into the GUIManager field of the same
			// name, which must exist or Set throws.
			foreach (string p in new[] { "Sale_Text_", "Referral_Text_" })
				for (int i = 1; i <= 6; i++)
					foreach (string s in new[] { "", "_OT" })
						Set(gui, p + i + s, Scene.Add<Text>(p + i + s, Scene.Object(p + i + s + "_Banner", gui.transform).transform));
			// Six one-time purchase buttons under the shop canvas, numbered from 1.
			for (int i = 0; i < 6; i++) gui.OneTimeInappButtons.Add(Scene.Object("OneTimeInapp_" + (i + 1), shop.transform));
			// UI_LastStandPanel is among these, and the last-stand buttons further down are
			// parented to it, so this loop must run first.
			foreach (string n in new[] { "UI_LastStandPanel", "News_UI", "Banned_UI", "Banned_Auto_UI", "InventoryNotEmptyErrorParagon", "NoCardsFromEvolution", "EvolveButtonsGO_Epic", "EvolveButtonsGO_Legendary", "EvolveButtonsGO_Mythical" })
				Set(gui, n, Scene.Object(n, gui.transform, false));
			// The pack buttons call CardManager's draw handlers directly.
			gui.Buy_Gold1x = Btn("Buy_Gold1x", draw.transform, cards.Draw_Gold_1);
			gui.Buy_Gold5x = Btn("Buy_Gold5x", draw.transform, cards.Draw_Gold_5);
			gui.Buy_Diamond1x = Btn("Buy_Diamond1x", draw.transform, cards.Draw_Gem_1);
			gui.Buy_Diamond5x = Btn("Buy_Diamond5x", draw.transform, cards.Draw_Gem_5);
			gui.Buy_Ticket1x = Btn("Buy_Ticket1x", draw.transform, cards.Draw_Ticket_1);
			gui.Buy_Ticket5x = Btn("Buy_Ticket5x", draw.transform, cards.Draw_Ticket_5);
			gui.ExchangeShards_Button = Btn("ExchangeShards_Button", draw.transform, gui.ExchangeTicketShardsButtonClicked);
			gui.SpinButton = Btn("SpinButton", gui.transform, gui.SpinButtonClicked);
			gui.ParagonButton = Btn("ParagonButton", mm, gui.ParagonLevelClicked);
			gui.LastStand_Gem_Button = Btn("LastStand_Gem_Button", gui.UI_LastStandPanel.transform, gui.LastStandGemButtonClicked);
			gui.LastStand_AD_Button = Scene.Add<ShowUnityAd>("ShowUnityAd", gui.UI_LastStandPanel.transform);
			// Fills Evolve_Shard_1 to Evolve_Shard_4 by field name.
			for (int i = 1; i <= 4; i++) Set(gui, "Evolve_Shard_" + i, Scene.Add<Shard>("Evolve_Shard_" + i, evolve.transform));
			// Order matters: the evolution canvas is shown, then cleared, then refilled with all
			// cards.
			gui.EvolveButton = Btn("EvolveButton", mm, () => { evolve.SetActive(true); gui.ClearEvolutionChamber(); gui.FillAllCards_EvolveScreen(); });
			gui.AudioMute_Login_Toggle = Scene.Add<Toggle>("AudioMute_Login_Toggle", gui.transform);
			gui.AudioMute_Profile_Toggle = Scene.Add<Toggle>("AudioMute_Profile_Toggle", gui.transform);
			// Both toggle listeners ignore the new value and just call the mute handler.
			gui.AudioMute_Login_Toggle.onValueChanged.AddListener(on => gui.MuteAudioLogin());
			gui.AudioMute_Profile_Toggle.onValueChanged.AddListener(on => gui.MuteAudioProfile());
			gui.PanelRedeem.Code_Input = Scene.Add<InputField>("Code_Input", gui.PanelRedeem.transform);
			Btn("Redeem_Button", gui.PanelRedeem.transform, gui.PanelRedeem.RedeemClicked);
			var nameInput = Scene.Add<InputField>("ChangePlayerName_Input", mm);
			// One Text is both the input's text component and GUIManager.ChangePlayerNameText, so
			// the typed name and the field GUIManager reads are the same object.
			gui.ChangePlayerNameText = nameInput.textComponent = Scene.Add<Text>("ChangePlayerNameText", nameInput.transform);
			Btn("ChangePlayerName_Button", mm, gui.ChangePlayerName);
			// PlayfabManager.instance is read when the button is clicked, not while the scene is
			// built.
			tutorial.MM_HallOfFame = Btn("MM_HallOfFame", mm, () => PlayfabManager.instance.GetParagonLeaderBoard());

			// Prize wheel: 12 slots, one prefab per prize id, two more from crusade 12
			var wheel = Scene.Object("Wheel", mm);
			for (int i = 0; i < 12; i++) gui.SpinAward_Place.Add(Scene.Object("SpinAward_Place_" + (i + 1), wheel.transform));
			// A table of 14 prizes as (kind, amount, card). Entries 0 to 11 fill the wheel; entry
			// 12 (a dragon card) and entry 13 (3 mythical shards) go to the two crusade-12 fields.
			var prizes = new (SpinAward.PRIZE_REWARD, int, ALL)[] {
				(SpinAward.PRIZE_REWARD.GOLD, 1000, ALL.NONE), (SpinAward.PRIZE_REWARD.GOLD, 5000, ALL.NONE),
				(SpinAward.PRIZE_REWARD.DUST, 500, ALL.NONE), (SpinAward.PRIZE_REWARD.DUST, 2000, ALL.NONE),
				(SpinAward.PRIZE_REWARD.GEMS, 10, ALL.NONE), (SpinAward.PRIZE_REWARD.GEMS, 50, ALL.NONE),
				(SpinAward.PRIZE_REWARD.CARD, 1, ALL.VAMPIRE_LVL_0), (SpinAward.PRIZE_REWARD.CARD, 1, ALL.WARRIOR_LVL_0),
				(SpinAward.PRIZE_REWARD.SHARD_RARE, 5, ALL.NONE), (SpinAward.PRIZE_REWARD.SHARD_EPIC, 3, ALL.NONE),
				(SpinAward.PRIZE_REWARD.SHARD_LEGENDARY, 2, ALL.NONE), (SpinAward.PRIZE_REWARD.SHARD_MYTHICAL, 1, ALL.NONE),
				(SpinAward.PRIZE_REWARD.CARD, 1, ALL.DRAGON_LVL_0), (SpinAward.PRIZE_REWARD.SHARD_MYTHICAL, 3, ALL.NONE) };
			for (int i = 0; i < prizes.Length; i++)
			{
				var (kind, amount, id) = prizes[i];
				int index = i;
				// The prefab name carries the index and kind, for example "SpinAward_6_CARD".
				// Reward_ID is the prize's position in the table.
				GameObject prize = Prefab<SpinAward>("SpinAward_" + i + "_" + kind, a =>
				{
					a.Reward = kind; a.Reward_Amount = amount; a.Reward_CardID = id; a.Reward_ID = index;
					// Only card prizes get a CardPlaceholder child showing the prized card.
					if (id != ALL.NONE) a.CardPlaceholder = CardObject("CardPlaceholder", a.transform, id);
				}).gameObject;
				if (i < 12) gui.SpinAwards_ALL.Add(prize);
				else if (i == 12) gui.SpinAward_ForLevel12_CrusadeLevelReached = prize;
				else gui.SpinAward_ForLevel12_CrusadeLevelReached_Shards = prize;
			}

			// Bazaar: 8 places (the last two shown from crusade 3), one prefab per offer id
			var bazaar = Scene.Object("Bazaar", mm);
			for (int i = 0; i < 8; i++) gui.BazaarPlace.Add(Scene.Object("BazaarPlace_" + (i + 1), bazaar.transform));
			// The last two of the 8 places, indices 6 and 7, also serve as the extra bazaar
			// objects.
			gui.Bazaar_Extra1_GO = gui.BazaarPlace[6];
			gui.Bazaar_Extra2_GO = gui.BazaarPlace[7];
			// Each offer is (kind, amount, gold price, gem price, prompt). The four gem-priced
			// offers have a gold price of 0 and use the prompt window.
			var offers = new (BazaarButton.BAZAAR_REWARD, int, int, int, bool)[] {
				(BazaarButton.BAZAAR_REWARD.TICKET, 2, 5000, 0, false), (BazaarButton.BAZAAR_REWARD.MEAT, 30, 3000, 0, false),
				(BazaarButton.BAZAAR_REWARD.DUST, 1000, 10000, 0, false), (BazaarButton.BAZAAR_REWARD.GEMS, 10, 50000, 0, false),
				(BazaarButton.BAZAAR_REWARD.UNCOMMON, 1, 2000, 0, false), (BazaarButton.BAZAAR_REWARD.RARE, 1, 8000, 0, false),
				(BazaarButton.BAZAAR_REWARD.EPIC, 1, 0, 100, true), (BazaarButton.BAZAAR_REWARD.LEGENDARY, 1, 0, 300, true),
				(BazaarButton.BAZAAR_REWARD.SHARD_PRIMAL, 1, 0, 500, true), (BazaarButton.BAZAAR_REWARD.SHARD_MYTHICAL, 1, 0, 200, true),
				(BazaarButton.BAZAAR_REWARD.SHARD_LEGENDARY, 2, 50000, 0, false), (BazaarButton.BAZAAR_REWARD.SHARD_EPIC, 3, 20000, 0, false),
				(BazaarButton.BAZAAR_REWARD.SHARD_RARE, 5, 10000, 0, false) };
			for (int i = 0; i < offers.Length; i++)
			{
				var (kind, amount, gold, gems, prompt) = offers[i];
				// BazaarButtonsALL keeps table order, so its index matches the number in each
				// prefab name.
				gui.BazaarButtonsALL.Add(Prefab<BazaarButton>("BazaarButton_" + i + "_" + kind, b =>
				{
					b.Reward = kind; b.RewardAmount = amount; b.Price_Gold = gold; b.Price_Gem = gems; b.HasPromptWindow = prompt;
					b.Button = Btn("Button", b.transform, b.ButtonBazaarClicked);
				}).gameObject);
			}

			// Daily tasks and gem reward tasks
			DailyTask Daily(string name, DailyTask.TASK_TYPE type, int exp, int shards)
			{
				var t = Scene.Add<DailyTask>(name, daily.transform);
				t.TaskType = type; t.Exp = exp; t.Shards = shards;
				t.Claim_Button = Btn("Claim_Button", t.transform, t.ClaimButtonClicked);
				// Enter_Button gets no listener here.
				t.Enter_Button = Btn("Enter_Button", t.transform);
				return t;
			}
			gui.CollectTribute = Daily("DailyTask_CollectTribute", DailyTask.TASK_TYPE.COLLECT_TRIBUTE, 50, 2);
			gui.DrawCards = Daily("DailyTask_DrawCards", DailyTask.TASK_TYPE.DRAW_CARDS, 50, 2);
			gui.UpgradeCreature = Daily("DailyTask_UpgradeCreature", DailyTask.TASK_TYPE.UPGRADE_CREATURE, 100, 3);
			// Each key must spell a GEM_REWARD_TASK_TYPE name exactly, or Enum.Parse throws. The
			// values are (progress needed, gems), and the gems go into both Gems and
			// Gems_Obscured.
			var gemTaskValues = new Dictionary<string, (int, int)> {
				["LOGIN_REWARD"] = (1, 10), ["SPEND_GEMS_100"] = (100, 10), ["SPEND_GEMS_500"] = (500, 50), ["SPEND_GEMS_1000"] = (1000, 100),
				["SPEND_GEMS_5000"] = (5000, 500), ["SPEND_GEMS_20000"] = (20000, 2000),
				["REACH_LEVEL_5"] = (5, 10), ["REACH_LEVEL_10"] = (10, 20), ["REACH_LEVEL_15"] = (15, 30), ["REACH_LEVEL_20"] = (20, 40),
				["REACH_LEVEL_25"] = (25, 50), ["REACH_LEVEL_30"] = (30, 60),
				["REACH_LEVEL_MAP_5"] = (5, 10), ["REACH_LEVEL_MAP_10"] = (10, 20), ["REACH_LEVEL_MAP_20"] = (20, 40),
				["REACH_LEVEL_MAP_40"] = (40, 80), ["REACH_LEVEL_MAP_60"] = (60, 120),
				["WIN_DUNGEON_1"] = (1, 5), ["WIN_DUNGEON_10"] = (10, 25), ["WIN_DUNGEON_30"] = (30, 50), ["WIN_DUNGEON_100"] = (100, 150) };
			foreach (var kv in gemTaskValues)
			{
				var t = Scene.Add<GemRewardsTask>("GemRewardsTask_" + kv.Key, gemTasks.transform);
				t.TaskType = (GemRewardsTask.GEM_REWARD_TASK_TYPE)Enum.Parse(typeof(GemRewardsTask.GEM_REWARD_TASK_TYPE), kv.Key);
				t.ProgressAmountMax = kv.Value.Item1; t.Gems = kv.Value.Item2; t.Gems_Obscured = kv.Value.Item2;
				t.Claim_Button = Btn("Claim_Button", t.transform, t.ClaimButtonClicked);
				gui.GemRewards.Add(t);
			}
			var signup = Scene.Object("SignUpRewards", mm);
			// The 7-day week repeats across 28 days, except days 14 and 28. Day 10 gives (10-1) %
			// 7 = 2, a ticket; day 21 gives 20 % 7 = 6, a rare card; day 14 gives an epic card
			// instead of week[6].
			var week = new (SignUpButton.SINGUP_REWARD, int)[] {
				(SignUpButton.SINGUP_REWARD.GOLD, 1000), (SignUpButton.SINGUP_REWARD.DUST, 500), (SignUpButton.SINGUP_REWARD.TICKET, 1),
				(SignUpButton.SINGUP_REWARD.GOLD, 2500), (SignUpButton.SINGUP_REWARD.DUST, 1000), (SignUpButton.SINGUP_REWARD.GEMS, 20),
				(SignUpButton.SINGUP_REWARD.CARD_RARE, 1) };
			// One particle prefab is shared by all 28 sign-up buttons.
			GameObject particle = EngineLoop.Prefab("SelectionParticle");
			for (int d = 1; d <= 28; d++)
			{
				var b = Scene.Add<SignUpButton>("SignUpButton_" + d, signup.transform);
				(b.Reward, b.RewardAmount) = d == 28 ? (SignUpButton.SINGUP_REWARD.CARD_LEGENDARY, 1) : d == 14 ? (SignUpButton.SINGUP_REWARD.CARD_EPIC, 1) : week[(d - 1) % 7];
				b.Button_DayNumber = d;
				b.Button = Btn("Button", b.transform, b.ButtonSignUpClicked);
				b.SelectionParticlePrefab = particle;
				gui.SignupButtons.Add(b);
			}

			// Map: levels, difficulties, tribute and battle buttons
			mapManager.Canvas_Map = map; mapManager.Canvas_Battle = battle; mapManager.Canvas_Shop = shop;
			mapManager.Canvas_OtherShop = Scene.Object("OtherShop", shop.transform); mapManager.Canvas_GemShop = Scene.Object("GemShop", shop.transform);
			mapManager.ENTER_BATTLE_COST = 5;
			mapManager.TRIBUTE_COLLECT_COST = 10;
			// Tier fields are set by name for tiers 2 to 8. Tier 3, for example, gets gold and exp
			// ranges of 300 to 450; tier 1 is not set here.
			for (int tier = 2; tier <= 8; tier++)
			{
				Set(mapManager, "GOLD_RANGE_TIER_" + tier + "_MIN", 100 * tier); Set(mapManager, "GOLD_RANGE_TIER_" + tier + "_MAX", 150 * tier);
				Set(mapManager, "EXP_RANGE_TIER_" + tier + "_MIN", 100 * tier); Set(mapManager, "EXP_RANGE_TIER_" + tier + "_MAX", 150 * tier);
			}
			// The difficulty buttons pass 1, 2 and 3; the tribute buttons below pass a count of 1
			// or 5.
			mapManager.Normal_Button = Btn("Normal_Button", map.transform, () => mapManager.DifficulitySelected(1));
			mapManager.Nightmare_Button = Btn("Nightmare_Button", map.transform, () => mapManager.DifficulitySelected(2));
			mapManager.Hell_Button = Btn("Hell_Button", map.transform, () => mapManager.DifficulitySelected(3));
			mapManager.Battle_Button = Btn("Battle_Button", map.transform, mapManager.BattleClicked);
			mapManager.TributeCollect_Button = Btn("TributeCollect_Button", map.transform, () => mapManager.TributeCollectClicked(1));
			mapManager.TributeCollect_Button5X = Btn("TributeCollect_Button5X", map.transform, () => mapManager.TributeCollectClicked(5));
			for (int level = 1; level <= 70; level++)
			{
				var b = Scene.Add<MapButton>("MapButton_" + level, map.transform);
				// The level is copied into a per-iteration local because a C# for-loop variable is
				// shared across iterations. Capturing `level` directly would make every button
				// report 71 when clicked.
				int l = b.Level = level;
				b.button = Btn("button", b.transform, () => mapManager.SetLevelInfo(l));
				mapManager.MapButtons.Add(b);
			}
			for (int i = 0; i < 11; i++)
			{
				// Eleven chests: ChestNumber runs from 0 to 10 and StarsNeeded is 15 per step,
				// from 15 up to 165.
				var c = Scene.Add<MapChestButton>("MapChestButton_" + (i + 1), map.transform);
				c.ChestNumber = i;
				c.StarsNeeded = 15 * (i + 1);
				mapManager.ChestsButtons.Add(c);
			}

			// Battle: the end-turn button (the tutorial's steps 3-4 point at it), the last stand's decline
			tutorial.Battle_EndTurn = Btn("Battle_EndTurn", battle.transform, game.EndTurnClicked);
			// Declining the last stand reports it as unsuccessful.
			Btn("LastStand_Decline_Button", gui.UI_LastStandPanel.transform, () => game.LastStandSuccessful(false));

			// Tutorial: the buttons it names are the screens' own buttons; the deck and training screens
			// show a new player's starting cards; 36 hints
			tutorial.MM_Canvas = mm.gameObject; tutorial.Map_Canvas = map; tutorial.Battle_Canvas = battle; tutorial.Deck_Canvas = deck;
			tutorial.Info_Canvas = info; tutorial.Train_Canvas = train; tutorial.Daily_Canvas = daily; tutorial.Draw_Canvas = draw;
			// Explore shows the map before refreshing it.
			tutorial.MM_Explore = Btn("MM_Explore", mm, () => { map.SetActive(true); mapManager.RefreshMap(); });
			tutorial.MM_Train = Btn("MM_Train", mm, () => train.SetActive(true));
			tutorial.MM_Draw = Btn("MM_Draw", mm, gui.RefreshAvailabilityOfPackButtons);
			tutorial.MM_DailyQuests = Btn("MM_DailyQuests", mm, gui.UpdateDailyTasksProgress);
			tutorial.MM_GemRewards = Btn("MM_GemRewards", mm, gui.UpdateGemRewardsTasks);
			tutorial.Map_Back = Btn("Map_Back", map.transform, () => map.SetActive(false));
			tutorial.Train_Back = Btn("Train_Back", train.transform, () => train.SetActive(false));
			tutorial.Info_Back = Btn("Info_Back", info.transform, () => info.SetActive(false));
			tutorial.Info_LevelUp = levelUp;
			tutorial.Map_LevelInfo_Battle = mapManager.Battle_Button;
			// These point at the inner buttons of the first three map buttons, so they must come
			// after the map loop.
			tutorial.Map_Level1 = mapManager.MapButtons[0].button; tutorial.Map_Level2 = mapManager.MapButtons[1].button; tutorial.Map_Level3 = mapManager.MapButtons[2].button;
			tutorial.Map_Tribute = mapManager.TributeCollect_Button; tutorial.Map_Tribute5X = mapManager.TributeCollect_Button5X;
			tutorial.Map_Easy = mapManager.Normal_Button; tutorial.Map_Nightmare = mapManager.Nightmare_Button; tutorial.Map_Hell = mapManager.Hell_Button;
			tutorial.Daily_Explore = gui.CollectTribute.Enter_Button; tutorial.Daily_Summon = gui.DrawCards.Enter_Button;
			tutorial.Daily_Train_Claim = gui.UpgradeCreature.Claim_Button;
			tutorial.Draw_1Card = gui.Buy_Gold1x;
			tutorial.Deck_Card1 = Scene.Object("Deck_Card1", deck.transform); tutorial.Deck_Card2 = Scene.Object("Deck_Card2", deck.transform);
			// The first two starters also fill Deck_Card1 and Deck_Card2.
			var starters = new[] { ALL.BLACK_TIGER_LVL_0, ALL.MAGE_LVL_3, ALL.ENT_LVL_0, ALL.ASSASSIN_LVL_2 };
			CardObject("Deck_Card1_Card", tutorial.Deck_Card1.transform, starters[0]);
			CardObject("Deck_Card2_Card", tutorial.Deck_Card2.transform, starters[1]);
			tutorial.Deck_AllCards = Scene.Object("Deck_AllCards", deck.transform);
			tutorial.Train_AllCards = Scene.Object("Train_AllCards", train.transform);
			foreach (ALL id in starters)
			{
				// Each starter appears in both the deck and training lists, named from the enum
				// value, for example "Deck_BLACK_TIGER_LVL_0".
				CardObject("Deck_" + id, tutorial.Deck_AllCards.transform, id);
				CardObject("Train_" + id, tutorial.Train_AllCards.transform, id);
			}
			// Hint prefabs Tutorial_0 to Tutorial_35 are added in index order. Each gets a Hint
			// child holding a SkipTutorial_Button with no listener.
			for (int i = 0; i < 36; i++)
			{
				GameObject hint = EngineLoop.Prefab("Tutorial_" + i);
				Scene.Add<Button>("SkipTutorial_Button", Scene.Object("Hint", hint.transform).transform);
				tutorial.Tutorials.Add(hint);
			}

			// Heirloom: bids, today's and yesterday's card, patron rows
			heirloom.Heirloom_Screen_GO = Scene.Object("Heirloom_Screen", heirloom.transform);
			heirloom.PatronList_Screen_GO = Scene.Object("PatronList_Screen", heirloom.transform, false);
			heirloom.PatronList_GO = Scene.Object("PatronList", heirloom.PatronList_Screen_GO.transform);
			heirloom.HeirloomCard = CardObject("HeirloomCard", heirloom.Heirloom_Screen_GO.transform, ALL.DRAGON_LVL_0);
			heirloom.YesterdayCard = CardObject("YesterdayCard", heirloom.Heirloom_Screen_GO.transform, ALL.DRAGON_LVL_0);
			// The bid buttons pass 1, 2 and 3, not the amounts in their names.
			heirloom.Bid_50_Button = Btn("Bid_50_Button", heirloom.Heirloom_Screen_GO.transform, () => heirloom.BidForHeirloomCard_Clicked(1));
			heirloom.Bid_250_Button = Btn("Bid_250_Button", heirloom.Heirloom_Screen_GO.transform, () => heirloom.BidForHeirloomCard_Clicked(2));
			heirloom.Bid_1000_Button = Btn("Bid_1000_Button", heirloom.Heirloom_Screen_GO.transform, () => heirloom.BidForHeirloomCard_Clicked(3));

			heirloom.PatronEntry_Prefab = Prefab<Patron_Entry>("Patron_Entry", e =>
			{
				// Each patron row carries five card objects, Card_1 to Card_5.
				for (int i = 0; i < 5; i++) e.Cards.Add(CardObject("Card_" + (i + 1), e.transform, ALL.SKELETON_LVL_0));
			}).gameObject;

			// Guild: main menu buttons, the guild screen with its crusade stages
			guild.Guild_Canvas = Scene.Object("GuildCanvas", null, false);
			guild.GuildButtonOnMM = Btn("GuildButtonOnMM", mm, guild.GoToGuildClicked);
			guild.CreateGuild_Button = Btn("CreateGuild_Button", mm);
			// Twenty crusade stage buttons are created non-interactable and are only parented
			// under the guild canvas, not stored in a list.
			for (int stage = 1; stage <= 20; stage++)
			{
				var c = Scene.Add<CrusadeLevelButton>("CrusadeLevelButton_" + stage, guild.Guild_Canvas.transform);
				c.Level = stage;
				c.button = Btn("button", c.transform, c.Clicked);
				c.button.interactable = false;
				c.NotReached_Color = Color.red;
				c.Reached_Color = Color.green;
			}
			guild.MyGuild_Panel = Scene.Object("MyGuild_Panel", guild.Guild_Canvas.transform, false);
			guild.Volunteers_Panel = Scene.Object("Volunteers_Panel", guild.Guild_Canvas.transform, false);
			guild.GuildMembers_List = Scene.Object("GuildMembers_List", guild.MyGuild_Panel.transform).transform;
			guild.Volunteers_List = Scene.Object("Volunteers_List", guild.Volunteers_Panel.transform).transform;
			guild.GuildMember_Ranking_Entry_Prefab = Prefab<GuildMember_Ranking_Entry>("GuildMember_Ranking_Entry", e =>
				e.ButtonPlayer = Btn("ButtonPlayer", e.transform, e.ButtonClicked)).gameObject;
			// The volunteers button asks for page 0.
			Btn("Volunteers_Button", guild.MyGuild_Panel.transform, () => PlayfabManager.instance.GetVolunteersSharedGroup(0));
			// The guild ranking prefab gets a Button with no listener.
			guild.Guild_Ranking_Entry_Prefab = Prefab<Guild_Ranking_Entry>("Guild_Ranking_Entry", e => e.gameObject.AddComponent<Button>()).gameObject;

			// Guild chat: messages and the members' status
			chat.GuildChat_GO = Scene.Object("GuildChat", mm, false);
			chat.ChatEntries_List = Scene.Object("ChatEntries_List", chat.GuildChat_GO.transform).transform;
			chat.ChatStatus_List = Scene.Object("ChatStatus_List", chat.GuildChat_GO.transform).transform;
			chat.Chat_Entry_Prefab = Prefab<Chat_Entry>("Chat_Entry").gameObject;
			// Uses the same three status colours as the scene's own ChatStatus_Entry.
			chat.ChatStatus_Entry_Prefab = Prefab<ChatStatus_Entry>("ChatStatus_Entry", e =>
			{
				e.Online_Playing_Color = Color.green; e.Online_Chatting_Color = Color.yellow; e.Offline_Color = Color.red;
			}).gameObject;

			// Friends: list prefabs, souvenirs
			friends.FriendEntry_Prefab = Prefab<FriendEntry>("FriendEntry").gameObject;
			friends.FriendEventEntry_Prefab = Prefab<FriendEventEntry>("FriendEventEntry", e =>
			{
				e.Ok_Button = Btn("Ok_Button", e.transform, e.OkButtonClicked);
				e.Cancel_Button = Btn("Cancel_Button", e.transform, e.CancelButtonClicked);
			}).gameObject;
			// Each souvenir is (kind, amount, buddy-coin price); its index is its position in this
			// table.
			var souvenirs = new (SouvenirButton.SOUVENIR_REWARD, int, int)[] {
				(SouvenirButton.SOUVENIR_REWARD.DUST, 5000, 20), (SouvenirButton.SOUVENIR_REWARD.GEMS, 50, 30),
				(SouvenirButton.SOUVENIR_REWARD.EPIC, 1, 100), (SouvenirButton.SOUVENIR_REWARD.LEGENDARY, 1, 250),
				(SouvenirButton.SOUVENIR_REWARD.SHARD_MYTHICAL, 1, 150) };
			for (int i = 0; i < souvenirs.Length; i++)
			{
				var s = Scene.Add<SouvenirButton>("SouvenirButton_" + (i + 1), friends.transform);
				(s.Reward, s.RewardAmount, s.Price_BuddyCoins) = souvenirs[i];
				s.index = i;
				s.Button = Btn("Button", s.transform, s.ButtonSouvenierClicked);
				friends.SouvenirButtons.Add(s);
			}

			// The profile window: the player's deck, the gift and the invitation
			PlayerDeckInfo profile = gui.PlayerDeckInfoWindow;
			// One profile card per deck slot, matching MAX_DECK_SIZE like the admin scene's
			// opponent cards.
			for (int i = 0; i < player.MAX_DECK_SIZE; i++) profile.DeckCards.Add(CardObject("DeckCard_" + (i + 1), profile.transform, ALL.SKELETON_LVL_0));
			profile.SendBuddyCoins = Btn("SendBuddyCoins", profile.transform, profile.SendBuddyCoinsClicked);
			profile.AddFriend_Button = Btn("AddFriend_Button", profile.transform, profile.AddFriendClicked);
			var invite = friends.SendFriendshipRequestWindow;
			Btn("Send_Button", invite.transform, invite.SendClicked);
			Btn("Cancel_Button", invite.transform, invite.CancelClicked);
			// The invitation window is hidden only after its buttons exist.
			invite.gameObject.SetActive(false);
		}

		// A card object whose card the scene sets (its setup runs at Start), with its buttons, the
		// ability panel (hidden until the card has an ability) and the effect prefabs it spawns.
		internal static Card CardObject(string name, Transform parent, ALL id)
		{
			Card c = Dress(Scene.Add<Card>(name, parent));
			// card_ID is set by reflection, so it may be non-public, but a Card field with that
			// exact name must exist.
			Set(c, "card_ID", id);
			return c;
		}
		static Card Dress(Card c)
		{
			c.Select_button = Btn("Select_button", c.transform, c.SelectButtonClicked);
			c.SelectHand_button = Btn("SelectHand_button", c.transform, c.SelectHandButtonClicked);
			c.CardInfoHelper_button = Btn("CardInfoHelper_button", c.transform, c.ShowCardClicked);
			c.Ability_button = Btn("Ability_button", Scene.Object("Ability", c.transform, false).transform, c.AbilityButtonClicked);
			// Only public Card fields whose names end in "_Effect" are filled.
			foreach (FieldInfo f in typeof(Card).GetFields().Where(f => f.Name.EndsWith("_Effect")))
			{
				// A cache miss, or a cached prefab that Unity reports as destroyed, creates a new
				// prefab named after the field.
				if (!effects.TryGetValue(f.Name, out GameObject e) || !e) effects[f.Name] = Scene.Prefab<PlayMakerFSM>(f.Name).gameObject;
				f.SetValue(c, effects[f.Name]);
			}
			return c;
		}
		static T Prefab<T>(string name, Action<T> setup = null) where T : Component
		{
			// The setup callback runs at once on the new prefab, before it is returned.
			T p = Scene.Prefab<T>(name);
			setup?.Invoke(p);
			return p;
		}
		internal static Button Btn(string name, Transform parent, UnityAction click = null)
		{
			var b = Scene.Add<Button>(name, parent);
			// With no click handler the button is still created, but pressing it does nothing.
			if (click != null) b.onClick.AddListener(click);
			return b;
		}
		static void Set(object o, string field, object value)
		{
			// Reaches instance fields of any visibility. A name with no matching field makes
			// GetField return null, and the call then throws.
			o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
		}
	}
}
