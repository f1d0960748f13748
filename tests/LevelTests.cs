/*
 * Checks levelling through LevelManager.IncreaseInXp. The level rises exactly at LevelXp[0], shows
 * as one more than the stored level and survives a restart. One large gain can also pass two
 * thresholds and carry the remainder.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	[Fact]
	public void XpAtTheThresholdRaisesTheLevelShowsAndSavesIt()
	{
		Play.NewGame();
		LevelManager levels = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
		levels.IncreaseInXp(Constants.LevelXp[0] - 1);
		Assert.Equal(0, UserPrefs.CurrentLevel);
		levels.IncreaseInXp(1);
		Assert.Equal(1, UserPrefs.CurrentLevel);
		Assert.Equal("Lvl : 2", GameObject.Find("Level").GetComponentInChildren<Text>().text);

		Play.Restart();
		Assert.Equal(1, UserPrefs.CurrentLevel);
	}

	[Fact]
	public void TwoThresholdsAtOncePlayTheSoundAndTheFiguresAndDelaysFollow()
	{
		Play.NewGame();
		// LevelXp[0] + LevelXp[1] + 5 passes two thresholds, level 0 to 2, leaving 5 XP.
		GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().IncreaseInXp(Constants.LevelXp[0] + Constants.LevelXp[1] + 5);
		Assert.Equal(2, UserPrefs.CurrentLevel);
		Assert.Equal(5, UserPrefs.CurrentLevelXP);
		Assert.True(Play.Find("GamePlayEffects").GetComponent<AudioSource>().isPlaying);
		Play.Click("EvolveButton");
		string[] figures = Play.Find("Values").GetComponent<Text>().text.Split('\n');
		Assert.Equal("3", figures[1]);
		Assert.Equal(Constants.IncresePlayerHealthBy[2].ToString(), figures[3]);

		// After a restart at level 2, thirst settles at two thirds of MaxThirst within 2 seconds.
		Play.Restart();
		Play.Wait(2f);
		PlayerStatsSystem stats = Play.Leader.GetComponent<PlayerStatsSystem>();
		Assert.Equal(stats.MaxThirst * 2 / 3, stats.CurrentThirst);
	}
}
