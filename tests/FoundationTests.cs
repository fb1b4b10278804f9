/*
 * Checks core pieces one at a time: parsing list text, daily and overall statistics, the goodie
 * countdown and the trade window. Tests drive the scene with Commands text lines and read results
 * back either as "name.field = value" strings or straight from components. Parallel test runs are
 * turned off for the assembly because tests share static engine state such as EngineLoop.Log.
 */
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FoundationTests
{
	static string Run(string line) { return Commands.Run(line); }

	[Fact]
	public void ListTextDropsEmptyItemsAndWarnsBeforeText()
	{
		// Reset clears the shared log, so the warning check below sees only this list's output.
		EngineLoop.Reset();
		var list = new PF_List();
		Assert.Null(list.GetItems_List());
		Assert.Contains(EngineLoop.Log, l => l.StartsWith("Warning: PF_ListParser"));
		// The empty middle item is dropped, and writing the list back ends every item with a
		// separator, which gives "a;b;".
		list.Items_string = "a;;b";
		Assert.Equal(new[] { "a", "b" }, list.GetItems_List());
		Assert.Equal("a;b;", list.Items_string);
	}

	[Fact]
	public void StatisticsResetDailyThenOverall()
	{
		Scene.Build("game");
		EngineLoop.Frame();
		var stats = Object.FindObjectOfType<StatsManager>();
		stats.KilledEnemies.Add(5);
		// ResetDaily zeroes only the daily count, and ResetOverall below zeroes only the overall
		// one.
		Run("call StatsManager ResetDaily");
		Assert.Equal(0, stats.KilledEnemies.Daily);
		Assert.Equal(5, stats.KilledEnemies.Overall);
		stats.LootedGold.Add(2);
		Run("call StatsManager ResetOverall");
		Assert.Equal(2, stats.LootedGold.Daily);
		Assert.Equal(0, stats.LootedGold.Overall);
		Assert.DoesNotContain(EngineLoop.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void CountdownTicksEachSecondAndStopsAtZero()
	{
		Scene.Build("game");
		EngineLoop.Frame();
		Assert.Equal("GoodieTimer_Text.text = Processing...", Run("get GoodieTimer_Text.text"));
		// 3725 seconds is 1 h 2 min 5 s, so one tick later the label shows 1:2:4, with no zero
		// padding.
		Run("call GoodieTimer_Text set_TimerFromServer 3725");
		Run("wait 1");
		Assert.Equal("GoodieTimer_Text.text = 1:2:4", Run("get GoodieTimer_Text.text"));
		Run("wait 3724");
		Assert.Equal("GoodieTimer_Text.text = 0:0:0", Run("get GoodieTimer_Text.text"));
		// One tick past 0:0:0 returns the label to its placeholder text instead of going negative.
		Run("wait 1");
		Assert.Equal("GoodieTimer_Text.text = Processing...", Run("get GoodieTimer_Text.text"));
	}

	[Fact]
	public void TradeWindowSwapsCanvasesAndEntryShowsAmounts()
	{
		Scene.Build("game");
		Run("call TradeManager ShowTradeWindow");
		Assert.Equal("TradeCanvas.activeSelf = True", Run("get TradeCanvas.activeSelf"));
		Assert.Equal("MainMenuCanvas.activeSelf = False", Run("get MainMenuCanvas.activeSelf"));
		var entry = Object.FindObjectOfType<TradeEntry>();
		entry.OfferedAmount = 30;
		entry.RequestedAmount = 7;
		Assert.Equal("30", entry.OfferedAmount_text.text);
		Assert.Equal("7", entry.RequestedAmount_text.text);
	}
}
