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
		Assert.Equal(0, UserPrefs.Gems);
		QuestManager.Instance.KillQuestCheck("Turtle");
		QuestManager.Instance.KillQuestCheck("Turtle");
		Assert.Equal(1, UserPrefs.Gems);
		string saved = UserPrefs.QuestData;

		Play.Restart();
		Assert.Equal(saved, UserPrefs.QuestData);
		Assert.True(QuestManager.Instance.KillObjects[0].isQuestCompleted);
	}

	[Fact]
	public void EatQuestPaysTwoGemsAndThePrizePopupGivesXp()
	{
		Play.NewGame();
		QuestManager.Instance.EatQuestCheck("Turtle");
		QuestManager.Instance.EatQuestCheck("Turtle");
		Assert.Equal(2, UserPrefs.Gems);
		Play.Wait(3f);
		Assert.Equal(30, GameObject.FindWithTag("PopUp").GetComponent<PopUp>().Value);
		Assert.Equal(30, UserPrefs.CurrentLevelXP);
	}
}
