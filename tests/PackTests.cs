/*
 * Checks how the pack grows: a beaten rival joins as a saved partner, a female joins and mates for
 * one cub, and a saved cub grows into a partner. Count adds up the entries of Engine.FindAll that
 * test true, leaving out destroyed ones. Restarts check what UserPrefs keeps.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

public class PackTests
{
	static int Count(string name)
	{
		int n = 0;
		foreach (GameObject go in Engine.FindAll(name)) if (go) n++;
		return n;
	}

	[Fact]
	public void DefeatedRivalJoinsAsSavedPartnerAndComesBack()
	{
		Play.NewGame();
		Play.SwimTo(new Vector3(0, 20, -37.5f));
		GameObject rival = Play.Find("RivalShark");
		// Attacks up to six times, a little over a second apart, stopping once the rival is tagged
		// JoinClan.
		for (int i = 0; i < 6 && rival.tag != "JoinClan"; i++)
		{
			Play.Click("Attack");
			Play.Wait(1.1f);
		}
		Assert.Equal("JoinClan", rival.tag);
		Assert.True(Play.Find("JoinClan").activeSelf);

		// Joining destroys the rival and adds a male partner named from Lion_Names with a second
		// stats card; the leader's Fang record stays first and the partner's is second.
		Play.Click("JoinClan");
		Assert.False(Play.Find("JoinClan").activeSelf);
		Assert.True(rival == null);
		GameObject partner = GameObject.FindWithTag("PlayerPartner");
		Assert.Contains(partner.name, Constants.Lion_Names);
		Assert.False(partner.GetComponent<Controller>().isFemale);
		Assert.Equal(2, Play.Find("PlayerStatsArea").transform.childCount);
		Assert.StartsWith("Fang", UserPrefs.PlayerRecord["1"].ToString());
		Assert.Contains("|" + partner.name + "|M|", UserPrefs.PlayerRecord["2"].ToString());

		string name = partner.name;
		Play.Restart();
		Assert.Equal("PlayerPartner", Play.Find(name).tag);
	}

	[Fact]
	public void UnjoinedPartnerJoinsAgainThenMatesForOneCub()
	{
		Play.NewGame();
		Play.SwimTo(new Vector3(40, 20, -37));
		Play.Click("JoinClan");
		GameObject female = GameObject.FindWithTag("PlayerPartner");
		Assert.Contains(female.name, Constants.Lion_Names);
		Assert.Contains("|" + female.name + "|F|", UserPrefs.PlayerRecord["2"].ToString());
		Assert.StartsWith(female.name, female.GetComponent<Controller>().DataKey);
		Assert.Contains("|Fang|M|", UserPrefs.PlayerRecord["1"].ToString());
		Play.Wait(0.1f);
		Assert.True(Play.Find("Mate").activeSelf);

		// Mating hides the HUD, moves the female to MatePosition, pauses her tree, spawns one cub
		// and marks the Mate quest done.
		Play.Click("Mate");
		CanvasGroup hud = GameObject.FindWithTag("InGameHud").GetComponent<CanvasGroup>();
		Assert.Equal(0f, hud.alpha);
		Assert.Equal(Play.Leader.transform.Find("MatePosition").position, female.transform.position);
		Assert.False(female.GetComponent<BehaviorTree>().enabled);
		Assert.Equal(1, Count("Cub(Clone)"));
		Assert.True(UserPrefs.hasCub);
		Assert.Contains("Mate,0,Mate,True", UserPrefs.QuestData);

		// After 3 seconds the HUD and her tree are back and the camera distance is 8; mating again
		// spawns no second cub.
		Play.Wait(3f);
		Assert.Equal(1f, hud.alpha);
		Assert.True(female.GetComponent<BehaviorTree>().enabled);
		Assert.Equal(8f, Camera.main.GetComponent<SmoothFollow>().distance);
		Play.Click("Mate");
		Play.Wait(3f);
		Assert.Equal(1, Count("Cub(Clone)"));
	}

	[Fact]
	public void SavedCubGrowsIntoAPartnerOnceFromLevelSix()
	{
		Play.NewGame();
		// A saved hasCub flag alone spawns the cub at Cub Area, with its card, on restart.
		UserPrefs.hasCub = true;
		UserPrefs.Save();
		Play.Restart();
		Assert.Equal(GameObject.Find("Cub Area").transform.position, Play.Find("Cub(Clone)").transform.position);
		Assert.NotNull(Play.Find("CubCard(Clone)"));

		LevelManager levels = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
		// Passing each of the first six thresholds raises six levels; after a restart a male
		// partner stands at 15, 0, -15 from the leader, the cub is gone and isGrownCubUp is set.
		for (int i = 0; i < 6; i++) levels.IncreaseInXp(Constants.LevelXp[i]);
		Play.Restart();
		GameObject grown = GameObject.FindWithTag("PlayerPartner");
		Assert.False(grown.GetComponent<Controller>().isFemale);
		Assert.Equal(Play.Leader.transform.position + new Vector3(15, 0, -15), grown.transform.position);
		Assert.Null(Play.Find("Cub(Clone)"));
		Assert.True(UserPrefs.isGrownCubUp);

		// A further restart keeps that partner and Fang as leader without the cub, so the cub
		// grows only once.
		string name = grown.name;
		Play.Restart();
		Assert.Equal("PlayerPartner", Play.Find(name).tag);
		Assert.Equal("Fang", Play.Leader.name);
		Assert.Null(Play.Find("Cub(Clone)"));
	}
}
