// Scene 1: the game-over screen (final score with the multiplier, best score, the score count-up), the level
// bar (carry-over, thresholds, level-ups and their saves), the unlock pop-ups and the achievements.
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	static GameManager Gm => Find<GameManager>();

	/// <summary>Scene 1 after a first launch, relaunched with the tutorial done and `setup` applied to the save.</summary>
	static GameManager Launch(System.Action setup = null)
	{
		Load(1);
		CryptoPlayerPrefs.SetInt("TutorialOn", 1);
		setup?.Invoke();
		Load(1);
		Wait(3.5f);
		return Gm;
	}

	/// <summary>Ends a run of `distance` metres (no coins, perks or tricks) with the save at `level`, bar `bar` of `next`.</summary>
	static void EndRun(GameManager gm, int level, int bar, int next, int distance)
	{
		CryptoPlayerPrefs.SetInt("GameLevel", level);
		CryptoPlayerPrefs.SetInt("MultiplierLevelBarValue", bar);
		CryptoPlayerPrefs.SetInt("MultiplierLevelNextLevel", next);
		gm.LevelDistance = distance;
		gm.LevelCoinsCollected = gm.LevelPerksCollected = gm.TricksScore = 0;
		Command("call GameManager GameManager.QuitFromGameOver");
	}

	// ---------- a real run ends on the game-over screen ----------

	[Fact]
	public void CrashedRunShowsMultipliedScoreNewBestAndLevelsUp()
	{
		// Level 2 (bar 0 of 3000), bike 2 (+1 multiplier) and the multiplier power-up at stage 3 (+3): X 6.
		var gm = Launch(() =>
		{
			CryptoPlayerPrefs.SetInt("GameLevel", 2);
			CryptoPlayerPrefs.SetInt("MultiplierLevelNextLevel", 3000);
			CryptoPlayerPrefs.SetInt("Item1", 1);
			CryptoPlayerPrefs.SetInt("ItemUpgradeStage65", 3);
		});
		Command("call GameManager GameManager.StartGame");
		gm.StartLifeAmount = 6;   // lives for a long ride past the road's obstacles
		for (int s = 0; s < 400 && !gm.SaveMe; s++) Wait(1);
		Assert.True(gm.SaveMe, "the rider never ran out of lives");
		Assert.True(gm.LevelDistance > 500, "short ride: " + gm.LevelDistance);
		int coins = Save("Coins");
		int raw = gm.LevelDistance + gm.LevelCoinsCollected * 5 + gm.LevelPerksCollected * 25 + gm.TricksScore;
		int score = 6 * raw;
		Assert.InRange(score, 3000, 3000 + 9000 - 1);   // one level-up: 2 -> 3

		Command("call GameManager GameManager.QuitFromGameOver");
		Assert.True(Shown("MenuGameOver") && !Shown("Menu") && !Shown("MenuShop") && !Shown("SaveMeMenu"));
		Assert.Equal(score, gm.LevelScore);
		Assert.Equal(2, gm.MultiplierLevel);
		Assert.Equal("X 6", gm.ScoreMultiplierText.text);
		Assert.Equal(gm.LevelDistance.ToString(), gm.LevelDistanceText.text);
		Assert.Equal(gm.LevelCoinsCollected.ToString(), gm.CoinsCollectedText.text);
		Assert.Equal(coins + gm.LevelCoinsCollected, Save("Coins"));
		Assert.Equal(score.ToString(), gm.BestScoreText.text);   // a new best at once
		Assert.Equal(score, Save("Best Score"));
		Assert.True(Shown("Confetti"));
		Assert.Equal("0", gm.LevelScoreText.text);

		Command("wait 1");      // the score counts up over 2 s; the bar fills over 1 s, then the level goes up
		int shown = int.Parse(gm.LevelScoreText.text);
		Assert.InRange(shown, score * 2 / 5, score * 3 / 5);
		Command("wait 0.2");
		Assert.Equal(3, Save("GameLevel"));
		Assert.Equal("Level 3", gm.GameLevelText.text);
		Assert.Equal("X 4", gm.NextLevelGameText.text);
		Assert.Equal(9000, Save("MultiplierLevelNextLevel"));
		Assert.Equal(score - 3000, Save("MultiplierLevelBarValue"));
		Assert.True(Shown("TricksUnlock03") && !Shown("TricksUnlock04"));

		Command("wait 1");
		Assert.Equal(score.ToString(), gm.LevelScoreText.text);
		Assert.Equal((score - 3000) / 9000f, gm.MultiplierLevelBar.fillAmount, 3);
		Command("wait 2");
		Assert.True(!Shown("TricksUnlock03") && Shown("TricksUnlock04"));
		Command("wait 2");
		Assert.True(!Shown("TricksUnlock04") && Shown("TricksUnlock05"));
		Assert.False(Shown("Confetti"));   // off after 5 s
		Command("wait 3");
		Assert.False(Shown("TricksUnlock05") || Shown("TricksUnlock06"));
		Assert.True(Save("Item53") == 1 && Save("Item54") == 1 && Save("Item55") == 1);
		Assert.NotEqual(1, Save("Item56"));
		Assert.Equal(1, Save("Achivment05"));   // over 100 m
		Assert.Contains("[alert] Achievement Completed", Log);
		NoErrors();
	}

	// ---------- the level bar ----------

	[Fact]
	public void LevelBarFillsCarriesOverAndChainsLevelUps()
	{
		var gm = Launch(() => CryptoPlayerPrefs.SetInt("Best Score", 1000000));

		// Below the threshold: the bar fills from 200 to 500 of 1000, no level-up; no new best.
		EndRun(gm, 1, 200, 1000, 300);
		Assert.Equal(0.2f, gm.MultiplierLevelBar.fillAmount, 3);
		Assert.Equal("1000000", gm.BestScoreText.text);
		Assert.False(Shown("Confetti"));
		Command("wait 0.5");
		Assert.InRange(gm.MultiplierLevelBar.fillAmount, 0.3f, 0.4f);
		Command("wait 0.7");
		Assert.Equal(0.5f, gm.MultiplierLevelBar.fillAmount, 3);
		Assert.Equal(500, Save("MultiplierLevelBarValue"));
		Assert.Equal(1, Save("GameLevel"));
		Assert.Equal(1000000, Save("Best Score"));

		// 500 + 3600 passes two levels in a row: 4100 - 1000 = 3100 of 3000, then 100 of 9000.
		EndRun(gm, 1, 500, 1000, 3600);
		Command("wait 3.2");   // a 1 s bar tween per level
		Assert.Equal(3, Save("GameLevel"));
		Assert.Equal(3, gm.GameLevel);
		Assert.Equal(100, Save("MultiplierLevelBarValue"));
		Assert.Equal(9000, Save("MultiplierLevelNextLevel"));
		Assert.Equal(100 / 9000f, gm.MultiplierLevelBar.fillAmount, 4);
		Assert.Contains("MultiplierLevelNextLevel New Level : 3000", Log);
		Assert.Contains("MultiplierLevelNextLevel New Level : 9000", Log);

		// Landing exactly on the threshold levels up with an empty bar (X 3: 8997 + 3 = 9000).
		EndRun(gm, 3, 8997, 9000, 1);
		Assert.Equal("X 3", gm.ScoreMultiplierText.text);
		Command("wait 1.2");
		Assert.Equal(4, Save("GameLevel"));
		Assert.Equal(0, Save("MultiplierLevelBarValue"));
		Assert.Equal(27000, Save("MultiplierLevelNextLevel"));
		Assert.Equal(0f, gm.MultiplierLevelBar.fillAmount, 4);
		NoErrors();
	}

	[Fact]
	public void ThresholdTriplesThenIsFixedAtLevelsSevenToNineThenGrowsByATenthMore()
	{
		var gm = Launch();
		// (level at the level-up, threshold passed, next threshold)
		int[,] cases = { { 3, 9000, 27000 }, { 7, 729000, 500000 }, { 8, 500000, 750000 }, { 9, 750000, 1000000 }, { 10, 1000000, 3300000 } };
		for (int i = 0; i < cases.GetLength(0); i++)
		{
			int level = cases[i, 0];
			EndRun(gm, level, cases[i, 1] - 1, cases[i, 1], 1);   // scores X level: the bar passes by level - 1
			Command("wait 1.2");
			Assert.Equal(level + 1, Save("GameLevel"));
			Assert.Equal(cases[i, 2], Save("MultiplierLevelNextLevel"));
			Assert.Equal(level - 1, Save("MultiplierLevelBarValue"));
		}
		NoErrors();
	}

	// ---------- unlock pop-ups ----------

	[Fact]
	public void UnlockPopUpsShowOnceByLevelAndTrailPopUpsUntilBought()
	{
		var gm = Launch(() => CryptoPlayerPrefs.SetInt("Item54", 1));   // trick 4's pop-up was seen already

		// Level 2: trick 3's pop-up for 2 s, not trick 4's, nothing of level 3; both saved as shown.
		gm.GameLevel = 2;
		Command("call GameManager GameManager.TricksAndAchivments");
		Assert.True(Shown("TricksUnlock03"));
		Command("wait 1.9");
		Assert.True(Shown("TricksUnlock03") && !Shown("TricksUnlock04"));
		Command("wait 0.2");
		Assert.False(Shown("TricksUnlock03") || Shown("TricksUnlock04") || Shown("TricksUnlock05"));
		Assert.True(Save("Item53") == 1 && Save("Item54") == 1);
		Assert.NotEqual(1, Save("Item55"));
		Command("call GameManager GameManager.TricksAndAchivments");
		Assert.False(Shown("TricksUnlock03"));   // once

		// Level 15, every trick up to 12 seen, the desert bought: the favela pop-up, then trick 13's.
		for (int t = 3; t <= 12; t++) CryptoPlayerPrefs.SetInt("Item5" + t, 1);
		CryptoPlayerPrefs.SetInt("Item91", 1);
		gm.GameLevel = 15;
		Command("call GameManager GameManager.TricksAndAchivments");
		Assert.True(Shown("FavelaUnlockPop") && !Shown("DesertUnlockPop") && !Shown("TricksUnlock12"));
		Command("wait 2.6");
		Assert.True(!Shown("FavelaUnlockPop") && Shown("TricksUnlock13"));
		Command("wait 7.6");
		Assert.False(Shown("TricksUnlock13") || Shown("TricksUnlock14") || Shown("TricksUnlock15"));
		Assert.True(Save("Item513") == 1 && Save("Item514") == 1 && Save("Item515") == 1);
		Assert.Equal(0, Save("Item92"));

		// Not bought yet: the trail pop-ups come back on the next level-up.
		CryptoPlayerPrefs.SetInt("Item91", 0);
		Command("call GameManager GameManager.TricksAndAchivments");
		Assert.True(Shown("DesertUnlockPop"));
		Command("wait 2.6");
		Assert.True(!Shown("DesertUnlockPop") && Shown("FavelaUnlockPop"));
		NoErrors();
	}

	// ---------- achievements ----------

	[Fact]
	public void AchievementsAreGrantedPastTheirMarkOncePerSave()
	{
		var gm = Launch(() =>
		{
			CryptoPlayerPrefs.SetInt("Best Score", 100000);
			for (int b = 1; b <= 3; b++) CryptoPlayerPrefs.SetInt("Item1" + b, 1);
		});
		// Exactly on the marks (or one bike short): nothing yet.
		gm.LevelDistance = 100;
		gm.LevelCoinsCollected = 5000;
		gm.TricksPerformed = 4;
		gm.TricksCount = 2;
		gm.Achivments();
		Assert.DoesNotContain("Completed", Log);

		CryptoPlayerPrefs.SetInt("Best Score", 100001);
		CryptoPlayerPrefs.SetInt("Item14", 1);
		gm.LevelDistance = 101;
		gm.LevelCoinsCollected = 5001;
		gm.TricksPerformed = 5;
		gm.TricksCount = 3;
		gm.Achivments();
		string[] granted = { "01", "05", "08", "11", "14", "18" };
		foreach (var a in granted)
		{
			Assert.Equal(1, Save("Achivment" + a));
			Assert.Equal(1, Count("Achivment" + a + " Completed"));
		}
		foreach (var a in new[] { "02", "06", "12", "19" }) Assert.NotEqual(1, Save("Achivment" + a));
		Assert.Equal(granted.Length, Count("[alert] Achievement Completed"));

		// Once per save: not again in this session, nor after a relaunch.
		gm.Achivments();
		Load(1);
		Wait(0.5f);
		gm = Gm;
		gm.LevelDistance = 101;
		gm.LevelCoinsCollected = 5001;
		gm.TricksPerformed = 5;
		gm.TricksCount = 3;
		gm.Achivments();
		Assert.Equal(granted.Length, Count("[alert] Achievement Completed"));
		NoErrors();
	}
}
