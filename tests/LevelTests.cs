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
}
