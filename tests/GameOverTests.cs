/*
 * Covers the end of a run: dying by steering, the continue countdown, the season offer menus,
 * bought continues and the automatic-reload path. Each test drives the GameTest helpers. Game
 * opens the Game scene, Play starts a run, Die holds the mouse at x 520 for 0.1 s, and Run
 * advances simulated seconds. Checks read the shared Host log, PlayerPrefs and the manager
 * singletons. Offer writes PlayerPrefs keys, so it sets them back to 0 before returning so that
 * later calls start clean.
 */
using UnityEngine;
using Xunit;

public class GameOverTests : GameTest
{
	[Fact]
	public void HittingABorderEndsTheRunAndCountsDown()
	{
		Game();
		Play();
		Die();
		Assert.Equal(1, Logged("Sound: lose at 0.7"));
		Assert.Equal(1, Logged("Explosion plays"));
		Assert.Equal(1, Logged("LevelLose World 1"));
		Assert.False(Go("DragonModel").activeSelf);
		Assert.False(Active("GameoverMenu0"));
		// The game-over menu appears after about a second and freezes time; the countdown label
		// reads 29 at that point.
		Run(1.1f);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("GameoverMenu0"));
		Assert.Equal("Continue? 29", Text("TimerLabel0"));
		Assert.Equal("Continue? 29", Text("TimerLabel1"));
		Host.Mouse(400, 300);
		Run(0.1f);
		// Dying again while the menu is up must not play a second lose sound. Logged matches
		// substrings, so the count of 1 is the first "Sound: lose at 0.7" line.
		Die();
		Assert.Equal(1, Logged("Sound: lose"));
	}

	[Fact]
	public void CountdownRunsOutAndTheLevelReloadsKeepingTheBest()
	{
		Game();
		// A 2 s countdown runs out inside the 3.2 s wait below.
		GameOverManager.Instance.timerToContinue = 2;
		Play();
		Run(1);
		Die();
		// The material is taken before the reload so it can be checked while the scene changes.
		Material mask = Go("Mask").GetComponent<MeshRenderer>().material;
		Run(3.2f);
		float best = ScoreManager.Instance.BestProgress;
		Assert.True(Active("FinishText"));
		Assert.Equal(0, mask.color.r);
		Assert.InRange(mask.color.a, 0.05f, 0.3f);
		// The mask darkens from r 0 toward a lighter colour before the reload; the count stays 1
		// until 1.2 s later, when the second load of the Game scene is logged.
		Run(3.3f);
		Assert.True(mask.color.r > 0.3f);
		Assert.Equal(1, Logged("Scene: Game"));
		Run(1.2f);
		Assert.Equal(2, Logged("Scene: Game"));
		Assert.True(best > 0);
		Assert.Equal(best, ScoreManager.Instance.BestProgress);
		Assert.False(GameManager.Instance.IsGame);
	}

	[Fact]
	public void InfiniteModeOffersTheSeasonJustPassedAndABoughtSaveStartsAfterIt()
	{
		Game(true);
		// With 1 s seasons, dying 1.2 s into the run falls just after spring, so Menu0 offers
		// SaveSpringBut.
		Assert.Equal("Menu0 SaveSpringBut", Offer("", 1.2f));
		Pay();
		Click("SaveSpringBut");
		Run(1.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("saveSpring"));
		// One frame lets the new save be applied, so the run now starts in summer with spring
		// counted as full.
		Host.Frame();
		Assert.Equal("summer", SeasonManager.Instance.ActiveSeason);
		Assert.Equal(1, SeasonManager.Instance.SpringProgress);
	}

	[Fact]
	public void GameOverPicksTheMenuBySeasonAndSaves()
	{
		Game();
		// Traced cases: at 0.2 s no season has ended, so Menu2 shows; at 2.2 s and 3.2 s summer
		// and then autumn have ended, so their save button shows. A run started after a saved
		// spring is still inside its first season at 0.2 s. With saveAutumn set Menu1 shows, and
		// adding isSaveProgress turns it back to Menu2.
		Assert.Equal("Menu2", Offer("", 0.2f));
		Assert.Equal("Menu2", Offer("saveSpring", 0.2f));
		Assert.Equal("Menu0 SaveSummerBut", Offer("", 2.2f));
		Assert.Equal("Menu0 SaveAutumnBut", Offer("", 3.2f));
		Assert.Equal("Menu1", Offer("saveAutumn", 0.2f));
		Assert.Equal("Menu1", Offer("saveSpring saveSummer saveAutumn", 0.2f));
		Assert.Equal("Menu2", Offer("saveSpring saveSummer saveAutumn isSaveProgress", 0.2f));
	}

	// Dies in infinite mode after playing a while with seasons of 1 s; names the menus open after.
	static string Offer(string saved, float play)
	{
		PlayerPrefs.SetInt("infinitiGame", 1);
		foreach (string key in saved.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)) PlayerPrefs.SetInt(key, 1);
		// The reload makes the managers read the keys written just above.
		Reload();
		// These values are set on the managers of the freshly loaded scene.
		SeasonManager.Instance.seasonTime = 1;
		GameOverManager.Instance.timerToContinue = 2;
		Click("PlayBut");
		Run(play);
		Die();
		Run(2.2f);
		string open = "";
		foreach (string name in new[] { "GameoverMenu1", "Menu0", "Menu1", "Menu2", "SaveSpringBut", "SaveSummerBut", "SaveAutumnBut" })
			if (Active(name)) open += " " + name;
		// Only the keys that a call sets to 1 are cleared here, so several Offer calls can run in
		// one test.
		PlayerPrefs.SetInt("saveSpring", 0);
		PlayerPrefs.SetInt("saveSummer", 0);
		PlayerPrefs.SetInt("saveAutumn", 0);
		PlayerPrefs.SetInt("isSaveProgress", 0);
		return open.Trim();
	}

	[Fact]
	public void BoughtContinueBringsTheRunBackWhileUnpaidPausesTheCountdown()
	{
		Game(true);
		Play();
		Die();
		Run(1.1f);
		// The unpaid continue fails, and the countdown holds at 29 while the purchase runs, then
		// resumes to 28.
		Click("ContinueBut0");
		Run(1);
		Assert.Equal("Continue? 29", Text("TimerLabel0"));
		Run(1.1f);
		Assert.Equal("Continue? 28", Text("TimerLabel0"));
		Assert.True(Active("GameoverMenu0"));
		Pay();
		Click("ContinueBut0");
		Run(1.1f);
		Assert.True(Go("DragonModel").activeSelf);
		Assert.False(Active("GameoverMenu0"));
		Assert.True(Active("GameMenu"));
		// The continue button is enabled again after a bought continue.
		Assert.True(Go("ContinueBut0").GetComponent<BoxCollider>().enabled);
		Host.Mouse(400, 300);
		Run(0.1f);
		// The first hit just after continuing does not end the run, while a hit 3 s later does,
		// and the countdown is still at 28.
		Die();
		Assert.False(GameOverManager.Instance.IsGameOver);
		Run(3);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Continue? 28", Text("TimerLabel0"));
		Host.Mouse(400, 300);
		Run(0.1f);
		Die();
		Assert.True(GameOverManager.Instance.IsGameOver);
	}

	[Fact]
	public void AutoReloadGameOverFreezesShowsTheEndAndReloads()
	{
		Game();
		Play();
		// Calls the auto-reload path directly. It hides the dragon at once, freezes time after
		// about a second and reloads the Game scene after 4.6 s more.
		GameOverAutoReloadManager.Instance.RunGameover();
		Assert.False(Go("DragonModel").activeSelf);
		Run(1.1f);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("AutoReloadMenu"));
		Assert.True(Active("AutoFinishText"));
		Run(4.6f);
		Assert.Equal(2, Logged("Scene: Game"));
	}
}
