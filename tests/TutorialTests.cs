/*
 * Tutorial tests: these start a scene, press the buttons the hints point to and follow the step
 * counter and the analytics events. Steps lists the step numbers sent as "Tutorial_Progress_v168"
 * events, and Canvas tells which canvas a hint clone sits on, or null when none is shown. The long
 * walk runs a new player through every step to the gems of step 35.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class TutorialTests
{
	static string Get(string path) { return TestGame.Get(path); }

	static int[] Steps()
	{
		// Reads steps in the order the events were sent, so the result can be compared with a
		// range.
		return Analytics.Events.Where(e => e.Key == "Tutorial_Progress_v168").Select(e => (int)e.Value["TutorialNumber"]).ToArray();
	}

	static string Canvas(int hint)
	{
		GameObject g = Scene.Find("Tutorial_" + hint + "(Clone)");
		// Hints are found by their clone name, so only one copy of each is expected.
		return g == null ? null : g.transform.parent.name;
	}

	[Fact]
	public void NewPlayerSeesHint0WithMenuLockedAndExploreStartsStep1()
	{
		var p = TestGame.NewServer("dev-T");
		TestGame.Start("dev-T");
		// Hint 0 starts on the main menu with the store locked.
		Assert.Equal("MainMenuCanvas", Canvas(0));
		Assert.Equal("False", Get("TutorialManager.MM_Store.interactable"));
		TestGame.Run("click TutorialManager.MM_Explore");
		TestGame.Run("wait 0.3");
		Assert.Null(Canvas(0));
		Assert.Equal("MapCanvas", Canvas(1));
		Assert.Equal(new[] { 0, 1 }, Steps());
		EngineLoop.Quit();
		// Quitting right after step 1 still stores IsTutorialDone as "1".
		Assert.Equal("1", p.Data["IsTutorialDone"].Value);
	}

	[Fact]
	public void FinishedPlayerGetsNoTutorial()
	{
		TestGame.Set(TestGame.NewServer("dev-T"), "IsTutorialDone=1");
		TestGame.Start("dev-T");
		Assert.Null(Object.FindObjectOfType<TutorialManager>());
		Assert.Null(Canvas(0));
		Assert.Equal("True", Get("MM_Store.interactable"));
		Assert.Empty(Steps());
	}

	[Fact]
	public void SkipUnlocksTheScreenAndRemovesTheHint()
	{
		TestGame.NewServer("dev-T");
		TestGame.Start("dev-T");
		// Run returns null when the press went through.
		Assert.Null(TestGame.Run("click SkipTutorial_Button"));
		Assert.Null(Canvas(0));
		Assert.Equal("True", Get("MM_Store.interactable"));
		Assert.Equal("0", Get("TutorialManager.tutorialProgress"));
		// the skipped step's button no longer resumes the tutorial
		TestGame.Run("click TutorialManager.MM_Explore");
		TestGame.Run("wait 0.6");
		// After a skip the explore button no longer moves the step or shows hint 1.
		Assert.Equal("0", Get("TutorialManager.tutorialProgress"));
		Assert.Null(Canvas(1));
		Assert.Equal("True", Get("TutorialManager.Map_Back.interactable"));
	}

	// A new device on the shipped server: every hinted press moves exactly one step, a press marked
	// "=" none (the deck cards of step 7 once step 8 has begun, the level 2 battle's three turns);
	// the level 1 battle ends on the second end turn; step 35's hint gives 10 gems with their pop-up.
	[Fact]
	public void EachPressAdvancesOneStepToTheGemsOfStep35()
	{
		TestGame.NewServer(null);
		TestGame.Start("dev-T");
		var p = TestGame.Server.Me();
		string[] walk = { "MM_Explore", "Map_Level1", "Map_LevelInfo_Battle", "Battle_EndTurn", "wait 4", "Battle_EndTurn",
			"Map_Back", "Deck_EditDeck", "Deck_Card1_Card.Select_button", "=Deck_Card1_Card.Select_button", "=Deck_Card2_Card.Select_button",
			"Deck_BLACK_TIGER_LVL_0.Select_button", "Deck_Cancel", "MM_Explore", "Map_Level2", "Map_LevelInfo_Battle",
			"=Battle_EndTurn", "=Battle_EndTurn", "=Battle_EndTurn", "Map_Back",
			"Deck_Disenchant", "Deck_BLACK_TIGER_LVL_0.Select_button", "Deck_Disenchant_Now", "MM_Train", "Train_ENT_LVL_0.CardInfoHelper_button",
			"Info_LevelUp", "Info_LevelUp", "Info_LevelUp", "Info_Back", "Train_Back", "MM_Goodies", "MM_DailyQuests", "Daily_Train_Claim",
			"Daily_Back", "MM_Draw", "Draw_Gold", "Draw_1Card", "Draw_Back", "MM_Explore", "Map_Tribute", "Map_Tribute", "Map_Level3" };
		int step = 0;
		foreach (string w in walk)
		{
			if (w.StartsWith("wait"))
			{
				TestGame.Run(w);
				continue;
			}
			// The balance is 20 until the hint reached at step 34 is pressed, then 30 once it has
			// given its 10 gems.
			if (step >= 34) Assert.Equal(step == 34 ? 20 : 30, p.VirtualCurrency["GE"]);
			string b = w.TrimStart('=');
			// Names without a dot are TutorialManager fields; dotted names are resolved as given.
			Assert.Null(TestGame.Run("click " + (b.Contains('.') ? b : "TutorialManager." + b)));
			// A press marked "=" must leave the step unchanged.
			if (w[0] != '=') step++;
			// The wait lets delayed hint transitions finish before the step is read.
			TestGame.Run("wait 0.6");
			Assert.Equal(step.ToString(), Get("TutorialManager.tutorialProgress"));
			if (step == 5) Assert.Equal("False True", Get("BattleCanvas.activeSelf") + " " + Get("MapCanvas.activeSelf"));
			if (step == 28) Assert.Equal("True True", Get("TutorialManager.Daily_Explore.interactable") + " " + Get("TutorialManager.Daily_Summon.interactable"));
		}
		// Steps 0 to 36 were each sent once, in order.
		Assert.Equal(Enumerable.Range(0, 37), Steps());
		Assert.Equal("ENT_LVL_3", Get("Train_ENT_LVL_0.Card_ID"));
		var flow = Object.FindObjectOfType<GUIManager>().Effects_Flow;
		Assert.Equal("10", flow.FsmVariables.FindFsmString("GemsAmount").Value);
		Assert.Equal("ShowRewards", flow.Events.Last());
	}
}
