/*
 * Checks what a game start produces: a new save creates the leader, its record, the quests and the
 * dens, and a continued save brings back the leader, the partners and the cub. The continue test
 * writes its data through PlyerSaveData, Controller.SaveData and UserPrefs.Save before it
 * restarts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	[Fact]
	public void NewGameSpawnsLeaderSavesRecordSeedsQuestsAndDens()
	{
		Play.NewGame();
		GameObject leader = Play.Leader;
		Assert.Equal(Constants.Main_Lion_Names[0], leader.name);
		Assert.Equal(new Vector3(0, 20, 0), leader.transform.position);
		// The player record stored under key "1" begins with the leader's name.
		Assert.StartsWith(Constants.Main_Lion_Names[0], UserPrefs.PlayerRecord["1"].ToString());
		Assert.Equal(2, QuestManager.Instance.KillObjects.Count);
		Assert.Equal("Pride Rocks|False", UserPrefs.DenRecord["Den1"]);
		Assert.True(UserPrefs.FirstTimeGameRun);
		Assert.Equal(1f, GameObject.FindWithTag("InGameHud").GetComponent<CanvasGroup>().alpha);
		Assert.True(Play.Find("Tutorial").activeSelf);
		Assert.True(Play.Find("Turtle").activeInHierarchy);
		Assert.True(Play.Find("PowerAttackLock").activeSelf);
		Assert.False(Play.Find("PowerAttack").activeSelf);
	}

	[Fact]
	public void ContinueBringsBackLeaderPartnerAndCub()
	{
		Play.NewGame();
		PlyerSaveData save = GameObject.FindWithTag("LevelManager").GetComponent<PlyerSaveData>();
		// Two units are saved, one female and one male. Both come back tagged PlayerPartner, and
		// FindWithTag is expected to return the female one, at (5, 20, 5) and in red.
		save.SaveUnit("Finn13", "Finn", "F", new Vector3(5, 20, 5), "FF0000");
		save.SaveUnit("Finn1", "Finn", "M", new Vector3(9, 20, 9), "FFFFFF");
		Play.Leader.GetComponent<Controller>().transform.position = new Vector3(1, 20, 2);
		Play.Shark.SaveData();
		// hasCub is set and then saved by hand, so the restart places a cub at the Cub Area.
		UserPrefs.hasCub = true;
		UserPrefs.Save();

		Play.Restart();
		Assert.Equal("Fang", Play.Leader.name);
		Assert.Equal(new Vector3(1, 20, 2), Play.Leader.transform.position);
		GameObject partner = GameObject.FindWithTag("PlayerPartner");
		Assert.Equal("Finn", partner.name);
		Assert.True(partner.GetComponent<Controller>().isFemale);
		Assert.Equal(new Vector3(5, 20, 5), partner.transform.position);
		Assert.Equal("FF0000", partner.transform.Find("Shark").GetComponent<SkinnedMeshRenderer>().material.color.ToHexStringRGB());
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("PlayerPartner").Length);
		Assert.Equal(GameObject.Find("Cub Area").transform.position, Play.Find("Cub(Clone)").transform.position);
	}
}
