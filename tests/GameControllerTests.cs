/*
 * Drives the game scene through the shared scene helpers and checks what the game controller does.
 * It covers the money and score texts, the first-run tutorial pause, the pause and lose ad
 * placements, and the shop flag saved across scene loads. It also covers buying, the paid resume,
 * the delayed lose screen, challenge selection, saving and payout, and resurrection by video. Each
 * test writes its PlayerPrefs before loading, because the results are checked as already applied
 * right after the load.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameControllerTests : SceneTest
{
	[Fact]
	public void GameStartFillsMoneyPausesOnTheTutorialOnceAndCountsTheScore()
	{
		PlayerPrefs.SetInt("money", 50);
		// A first run with no tutor key shows the tutorial and freezes time at 0.
		Load(1);
		Assert.All(gc.moneyTexts, t => Assert.Equal("50", t.text));
		Assert.True(gc.tutorScreen.activeSelf);
		Assert.Equal(0, Time.timeScale);
		gc.score = 30;
		Run(5);
		Assert.Equal("30", gc.scoreText.text);
		// The second load no longer shows the tutorial and runs at normal speed, so the first run
		// left a mark that the tutorial is done.
		Load(1);
		Assert.False(gc.tutorScreen.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseSetsTheTimeScaleAndAsksThePauseAd()
	{
		Game();
		Scenes.Tap("Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "pause" }, Ads);
	}

	[Fact]
	public void SceneLoadsSaveInShopAndRestoreTime()
	{
		Game();
		Scenes.Tap("Pause");
		Scenes.Tap("Shop");
		// Run(2) lets the scene change finish. In the shop, inShop is 1 and time is back at 1,
		// although the pause had set it to 0.
		Run(2);
		Assert.True(gc.isInMenu);
		Assert.Equal(1, PlayerPrefs.GetInt("inShop"));
		Assert.Equal(1, Time.timeScale);
		Scenes.Tap("Play");
		Run(2);
		Assert.False(gc.isInMenu);
		Assert.Equal(0, PlayerPrefs.GetInt("inShop"));
	}

	[Fact]
	public void BuyingRefusesWhenShortAndResumingCosts99()
	{
		// Worked: 150 cannot pay 200, but it pays 51 and leaves 99. The resume then costs exactly
		// those 99, which leaves 0.
		PlayerPrefs.SetInt("money", 150);
		Game();
		Assert.False(gc.Buy(200));
		Assert.True(gc.Buy(51));
		Assert.Equal(99, gc.Money);
		Die();
		// Taken before the tap, since GameObject.Find only returns active objects and the button
		// is expected to be hidden afterwards.
		GameObject resume = GameObject.Find("Resume for 99");
		Scenes.Tap("Resume for 99");
		Assert.Equal(100, gc.pl.Health);
		Assert.Equal(0, gc.Money);
		Assert.False(gc.wndLose.activeSelf);
		Assert.True(gc.wndGame.activeSelf);
		Assert.False(resume.activeSelf);
	}

	[Fact]
	public void LosingFillsTheLoseScreenAfterASecond()
	{
		Game();
		// The stats are set before health reaches 0, because the lose texts are already filled by
		// the line that kills the player.
		gc.levelStats.distance = 200;
		gc.pl.totalTime = 60;
		gc.pl.Health = 0;
		Assert.Equal("Flock size : 0 pumas\nDistance : 200 meters\nTotal time : 60 s", gc.txtLoseInfo.text);
		Assert.Equal("Gained : 160", gc.txtLoseGained.text);
		Assert.Contains("Death", Events);
		Assert.Equal(new[] { "lose" }, Ads);
		// Seconds(0.5f) is 15 frames, and the window is still hidden. The next 0.6 adds 18 frames,
		// about 1.1 s in all, and by then the window is up.
		Seconds(0.5f);
		Assert.False(gc.wndLose.activeSelf);
		Seconds(0.6f);
		Assert.True(gc.wndLose.activeSelf);
		Assert.False(gc.wndGame.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TheLoseAdShowsAtMostOnceIn150Seconds()
	{
		Game();
		gc.Lose();
		// Seconds(100) is 3000 frames, inside 150 s, so the second lose shows no ad. Sixty more
		// seconds bring the total to 160 s, and the third lose shows one.
		Seconds(100);
		gc.Lose();
		Assert.Single(Ads);
		Seconds(60);
		gc.Lose();
		Assert.Equal(2, Ads.Length);
	}

	[Fact]
	public void ChallengesAreSavedOnlyWhenAllSelectedPass()
	{
		Game();
		// A distance of 30 alone does not make every selected challenge pass, so nothing is saved.
		gc.levelStats.distance = 30;
		gc.Lose();
		Assert.False(PlayerPrefs.HasKey("challenge0"));
		Assert.False(PlayerPrefs.HasKey("levelCompleted"));
		// One chaser down and a start 20 s ago complete the rest. Challenges 0 to 2 and
		// levelCompleted are then saved, and challenge 3 is not.
		gc.levelStats.chasers = 1;
		gc.levelStats.time = Time.time - 20;
		gc.Lose();
		Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal(1, PlayerPrefs.GetInt("challenge" + i)));
		Assert.False(PlayerPrefs.HasKey("challenge3"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelCompleted"));
	}

	[Fact]
	public void CollectingAddsTheCoinsAndKeepsTheBests()
	{
		PlayerPrefs.SetInt("money", 10);
		Game();
		Object.Instantiate(Object.FindObjectOfType<Egg>().chickPrefab);
		Run(2);
		gc.levelStats.distance = 200;
		gc.pl.totalTime = 60;
		gc.score = 500;
		Die();
		// Worked: the 10 stored plus 170 gained gives 180, and the bests are written from the same
		// run.
		Scenes.Tap("Collect");
		Assert.Equal(180, gc.Money);
		Assert.Equal(1, PlayerPrefs.GetInt("MaxChicks"));
		Assert.Equal(200, PlayerPrefs.GetInt("MaxDistance"));
		Assert.Equal(60, PlayerPrefs.GetInt("MaxTime"));
		Assert.Equal(500, PlayerPrefs.GetInt("topScore"));
		Run(2);
		Assert.True(gc.isInMenu);
	}

	[Fact]
	public void ChallengesPickTheEasiestUnfinishedHonourASkipAndPayOnce()
	{
		// With challenge 0 already done and skipChallenge stored as 2, the selection is 1, 2 and
		// 4, and the skip key is reset to -1 once read.
		PlayerPrefs.SetInt("challenge0", 1);
		PlayerPrefs.SetInt("skipChallenge", 2);
		Game();
		Assert.Equal(new[] { 1, 2, 4 }, gc.selectedChallenges.Select(c => c.index));
		Assert.Equal(-1, PlayerPrefs.GetInt("skipChallenge"));
		Die();
		UIController ui = UIController.Instance;
		Assert.Equal("Survive 20 seconds", ui.challengeTexts[0].text);
		Assert.False(ui.challengeButtons[0].activeSelf);
		Assert.True(ui.challengeButtons[1].activeSelf);
		// Collecting by button and then calling CompleteChallenge(1) again pays 20 only once and
		// hides that button.
		Scenes.Tap("Collect challenge 1");
		gc.CompleteChallenge(1);
		Assert.Equal(20, gc.Money);
		Assert.False(ui.challengeButtons[1].activeSelf);
	}

	[Fact]
	public void ChallengeCompletionRules()
	{
		// A bought challenge with the same index passes whatever it needs, and a set isCompleted
		// flag passes. Distance must reach the need, so 50 of 50 passes and 51 fails. Unmet car,
		// time or no-damage needs fail until the stats meet them.
		LevelStats stats = new LevelStats { boughtChallenge = -1, distance = 50 };
		Assert.True(new Challenge { index = 2, neededDistance = 500 }.IsCompleted(new LevelStats { boughtChallenge = 2 }));
		Assert.True(new Challenge { isCompleted = true, neededChasers = 1 }.IsCompleted(stats));
		Assert.True(new Challenge { neededDistance = 50 }.IsCompleted(stats));
		Assert.False(new Challenge { neededDistance = 51 }.IsCompleted(stats));
		Assert.False(new Challenge { neededCars = 1 }.IsCompleted(stats));
		Assert.False(new Challenge { neededTime = 1 }.IsCompleted(stats));
		Assert.False(new Challenge { noDamage = true }.IsCompleted(stats));
		stats.noDamage = stats.noKills = stats.noDestroy = true;
		Assert.True(new Challenge { noDamage = true, noKills = true, noDestroy = true }.IsCompleted(stats));
	}

	[Fact]
	public void ResurrectionRevivesAndHidesTheRewardButton()
	{
		Game();
		Die();
		// Kept before the tap for the same reason: Find sees only active objects, and the button
		// is checked as hidden one frame later.
		GameObject reward = GameObject.Find("Resurrect for video");
		Assert.True(reward.activeSelf);
		Scenes.Tap("Resurrect for video");
		Assert.Equal(100, gc.pl.Health);
		Assert.Equal(1, PlayerPrefs.GetInt("resurected"));
		Assert.Contains("Use Ressurection", Events);
		Assert.True(gc.wndGame.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Run(1);
		Assert.False(reward.activeSelf);
	}
}
