/*
 * Checks quests through QuestManager and the values kept in UserPrefs: kill and eat checks paying
 * gems, the quest text surviving restarts, den claims showing their prize popups one at a time,
 * and the rows of the quest panel. Each test begins with Play.NewGame, so it runs on a save folder
 * of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuestTests
{
	[Fact]
	public void KillQuestPaysOneGemOnceAndTheSavedTextReadsBack()
	{
		Play.NewGame();
		QuestManager.Instance.KillQuestCheck("Turtle");
		// On a brand-new save the first kill check pays nothing. Only after Play.Restart does the
		// same check pay one gem, and a further check pays none because that quest is already
		// complete.
		Assert.Equal(0, UserPrefs.Gems);
		Play.Restart();
		QuestManager.Instance.KillQuestCheck("Turtle");
		Assert.Equal(1, UserPrefs.Gems);
		QuestManager.Instance.KillQuestCheck("Turtle");
		Assert.Equal(1, UserPrefs.Gems);
		// The saved quest text is kept so that the next restart can be shown to read it back
		// unchanged, with the completion flag included.
		string saved = UserPrefs.QuestData;

		Play.Restart();
		Assert.Equal(saved, UserPrefs.QuestData);
		Assert.True(QuestManager.Instance.KillObjects[0].isQuestCompleted);

		// Two quests on one animal: the first completing does not lose the second's count.
		UserPrefs.QuestData = "+kill,1,Turtle,False,50,Hunt a turtle|kill,2,Turtle,False,50,Hunt 2 turtles|";
		// Save writes the hand-set quest text before Restart reloads it. Trace: one gem is carried
		// over, the first check completes "Hunt a turtle" (2) and the second completes "Hunt 2
		// turtles" (3), which works only if the first completion left the second quest's count in
		// place.
		UserPrefs.Save();
		Play.Restart();
		QuestManager.Instance.KillQuestCheck("Turtle");
		QuestManager.Instance.KillQuestCheck("Turtle");
		Assert.Equal(3, UserPrefs.Gems);
	}

	[Fact]
	public void EatQuestPaysTwoGemsAndThePrizePopupGivesXp()
	{
		Play.NewGame();
		QuestManager.Instance.EatQuestCheck("Turtle");
		QuestManager.Instance.EatQuestCheck("Turtle");
		Assert.Equal(2, UserPrefs.Gems);
		// Three seconds pass before the prize popup is read, and its value of 30 is also what was
		// added to the level XP.
		Play.Wait(3f);
		Assert.Equal(30, GameObject.FindWithTag("PopUp").GetComponent<PopUp>().Value);
		Assert.Equal(30, UserPrefs.CurrentLevelXP);
	}

	[Fact]
	public void TwoDenClaimsShowOnePopupAtATimeAndThePanelListsEveryQuest()
	{
		Play.NewGame();
		Play.SwimTo(new Vector3(54, 20, 0));
		Play.Click("Pee");
		// The first claim's popup is given time before the leader moves to the second den, whose
		// claim then has to wait behind it.
		Play.Wait(3.1f);
		Play.SwimTo(new Vector3(-54, 20, 0));
		Play.Click("Pee");
		Play.Wait(5f);
		Assert.Equal(2, UserPrefs.Gems);
		// Both claims have already paid their gems, yet only one popup is open. The second popup,
		// worth 60, appears once Close is clicked.
		Assert.Single(GameObject.FindGameObjectsWithTag("PopUp"));
		Play.Click("Close");
		Play.Wait(4f);
		Assert.Equal(60, GameObject.FindWithTag("PopUp").GetComponent<PopUp>().Value);
		// The four prizes add up past the first level's threshold, so CurrentLevelXP keeps only
		// the remainder after Constants.LevelXp[0] is taken off.
		Assert.Equal(20 + 20 + 60 + 60 - Constants.LevelXp[0], UserPrefs.CurrentLevelXP);

		// Rows are read by their child index in the panel's list; the check image is on for row 4
		// and off for row 0.
		Play.Click("Quest");
		Transform list = Play.Find("List").transform;
		Assert.Equal("Mark the Pride Rocks den", Row(list, 3, "Discription"));
		Assert.Equal("0", Row(list, 3, "Data/Number"));
		Assert.Equal("60 XP", Row(list, 3, "Data/Prize"));
		Assert.True(list.GetChild(4).Find("Check").GetComponent<Image>().enabled);
		Assert.False(list.GetChild(0).Find("Check").GetComponent<Image>().enabled);
		Assert.Equal("Hunt 2 turtles", Row(list, 6, "Discription"));
		Assert.Equal("2", Row(list, 6, "Data/Number"));
		Assert.Equal("Eat a turtle", Row(list, 8, "Discription"));
		Assert.Equal("9", Row(list, 8, "MissionNumber"));
	}

	/// <summary>
	/// Finds the row's descendant by hierarchy path and returns its Text. A missing row or path
	/// throws an exception instead of failing an assertion.
	/// </summary>
	static string Row(Transform list, int i, string path)
	{
		return list.GetChild(i).Find(path).GetComponent<Text>().text;
	}
}
