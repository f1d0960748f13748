/*
 * Checks claiming dens and storing food. The leader swims to a den point and clicks HUD buttons,
 * and the test reads the den text, the UserPrefs den record, gems, XP and spawned Fruit objects.
 * Restarts check what is kept.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DenTests
{
	static string Text(string name) { return Play.Find(name).GetComponent<Text>().text; }

	[Fact]
	public void PeeInADenClaimsItAndMarkingAgainGivesXp()
	{
		Play.NewGame();
		Play.SwimTo(new Vector3(54, 20, 0));
		Assert.True(Play.Find("Pee").activeSelf);
		Assert.Equal("Pride Rocks\nOwned? : NO", Text("DenText"));
		Assert.False(Play.Find("StoragePanel").activeSelf);

		// Claiming records the den as True, gives one gem, and shows the pee effect from about 0.6
		// to 3.1 seconds; XP then stands at 20 plus 60.
		Play.Click("Pee");
		Assert.Equal("Pride Rocks|True", UserPrefs.DenRecord["Den1"]);
		Assert.Equal("Pride Rocks\nOwned? : YES", Text("DenText"));
		Assert.True(Play.Find("StoragePanel").activeSelf);
		Assert.Equal(1, UserPrefs.Gems);
		Play.Wait(0.6f);
		Assert.True(Play.Find("PeeEffect").activeSelf);
		Play.Wait(2.5f);
		Assert.False(Play.Find("PeeEffect").activeSelf);
		Assert.True(Play.Find("Sleep").activeSelf);
		Assert.Equal(20 + 60, UserPrefs.CurrentLevelXP);

		// After a restart the den loads as owned and Pee stays hidden until the leader swims in;
		// marking again adds 20 XP, crossing the first threshold, so the level is 1 with 80 + 20 -
		// LevelXp[0] left over.
		Play.Restart();
		Assert.True(Play.Find("DenArea1").GetComponent<DenScript>().OwnDen);
		Assert.False(Play.Find("Pee").activeInHierarchy);
		Play.SwimTo(new Vector3(54, 20, 0));
		Play.Click("Pee");
		Play.Wait(3.1f);
		Assert.Equal(1, UserPrefs.CurrentLevel);
		Assert.Equal(80 + 20 - Constants.LevelXp[0], UserPrefs.CurrentLevelXP);
		Assert.Equal("Big Rocks|False", UserPrefs.DenRecord["Den2"]);
	}

	[Fact]
	public void StoredFoodGoesToTheOwnedDenAndDropsByTheLeader()
	{
		Play.NewGame();
		Play.SwimTo(new Vector3(54, 20, 0));
		Play.Click("Pee");
		// The first Storage click only shows Stored; the second leaves one fruit and one meat
		// stored and one Fruit object in the scene.
		Play.Click("Storage");
		Assert.Equal("Stored", Text("PointsText"));
		Play.Click("Storage");
		Assert.Equal(1, UserPrefs.fruits);
		Assert.Equal(1, UserPrefs.Meat);
		Assert.Equal(1, Engine.FindAll("Fruit").Count);
		Assert.Equal("1", Play.Find("Meat").transform.GetChild(0).GetComponent<Text>().text);

		Play.Restart();
		Play.Click("Storage");
		Assert.Equal(2, UserPrefs.fruits);
		Play.SwimTo(new Vector3(54, 20, 0));

		// Three Fruit clicks take the stored fruits from 2 to 0 and leave three Fruit objects, the
		// one at index 2 one unit along z from the leader.
		Play.Click("Fruit");
		Play.Click("Fruit");
		Play.Click("Fruit");
		Assert.Equal(0, UserPrefs.fruits);
		Assert.Equal(3, Engine.FindAll("Fruit").Count);
		Assert.Equal(Play.Leader.transform.position + new Vector3(0, 0, 1), Engine.FindAll("Fruit")[2].transform.position);

		Play.SwimTo(new Vector3(-54, 20, 0));
		Assert.Equal("Big Rocks\nOwned? : NO", Text("DenText"));
		Assert.False(Play.Find("StoragePanel").activeSelf);
		Play.SwimTo(new Vector3(54, 20, 0));
		Assert.Equal("Pride Rocks\nOwned? : YES", Text("DenText"));
		Assert.True(Play.Find("StoragePanel").activeSelf);
	}
}
