/*
 * Plays whole games through Play to check eating, drinking, hunger and thirst falling over time,
 * starving, reviving, grabbing carcasses, sleeping and roaring. Each test starts its own game,
 * through Play.NewGame, NewGameWithTwoPartners or the Carcass helper, which calls NewGame. It then
 * drives the game with HUD presses, clicks, keys and axes, and advances time with Play.Wait. Only
 * then does it read components, UserPrefs and quest state. Carcass builds the shared setup: a
 * turtle killed by holding Space beside it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CareTests
{
	// A new game with a turtle killed by the leader's attacks, its carcass touching the leader.
	static GameObject Carcass()
	{
		Play.NewGame();
		Play.SwimTo(new Vector3(0, 20, 28.5f));
		GameObject turtle = Play.Find("Turtle");
		// Holding Space attacks; the callers count on 3.5 seconds of it at this spot to kill the
		// turtle, and the key is released so it is not still held when the test goes on.
		Input.SetKey(KeyCode.Space, true);
		Play.Wait(3.5f);
		Input.SetKey(KeyCode.Space, false);
		Play.Wait(0.1f);
		return turtle;
	}

	static PlayerStatsSystem Stats(GameObject shark) { return shark.GetComponent<PlayerStatsSystem>(); }

	/// <summary>
	/// Press, wait and release one HUD button, then wait 0.04 seconds so the release is handled
	/// before the caller asserts.
	/// </summary>
	static void Hold(string button, float seconds)
	{
		Play.Press(button);
		Play.Wait(seconds);
		Play.Release(button);
		Play.Wait(0.04f);
	}

	[Fact]
	public void HoldingEatEatsAPortionAndTheLastRemovesTheCarcass()
	{
		GameObject carcass = Carcass();
		Assert.Equal("Dead", carcass.tag);
		Assert.True(Play.Find("Eat").activeSelf && Play.Find("Grab").activeSelf);
		Image fill = Play.Find("Eat").transform.Find("FillAmount").GetComponent<Image>();
		Stats(Play.Leader).CurrentHunger = 0.5f;
		int xp = UserPrefs.CurrentLevelXP;

		// A one-second hold shows the fill between 0.6 and 0.9, so a full portion takes longer
		// than a second; letting go early resets the fill to 0 and, as DeadPack staying at 2
		// shows, eats nothing.
		Play.Press("Eat");
		Play.Wait(1f);
		Assert.InRange(fill.fillAmount, 0.6f, 0.9f);
		Play.Release("Eat");
		Play.Wait(0.04f);
		Assert.Equal(0f, fill.fillAmount);
		Assert.Equal(2, carcass.GetComponent<Charactor>().DeadPack);

		// A 1.4 second hold finishes one portion: DeadPack drops from 2 to 1, hunger goes from 0.5
		// to 9.5 (checked to one decimal place) and 25 XP is added.
		Hold("Eat", 1.4f);
		Assert.Equal(1, carcass.GetComponent<Charactor>().DeadPack);
		Assert.Equal(9.5f, Stats(Play.Leader).CurrentHunger, 1);
		Assert.Equal(xp + 25, UserPrefs.CurrentLevelXP);

		// Eating the last portion destroys the carcass, so it compares equal to null, hides Eat
		// and Grab, and completes the first eat quest.
		Hold("Eat", 1.4f);
		Assert.True(carcass == null);
		Assert.False(Play.Find("Eat").activeSelf || Play.Find("Grab").activeSelf);
		Assert.True(QuestManager.Instance.EatObj[0].isQuestCompleted);
	}

	[Fact]
	public void HoldingDrinkInWaterQuenchesThirstWithMoreXpWhenThirsty()
	{
		Play.NewGame();
		Play.SwimTo(new Vector3(-40, 24, 40));
		Assert.True(Play.Find("Drink").activeSelf);
		Image fill = Play.Find("Drink").transform.Find("FillAmount").GetComponent<Image>();
		PlayerStatsSystem stats = Stats(Play.Leader);
		stats.CurrentThirst = 0.5f;

		// 0.6 seconds is too short a drink: the fill resets, thirst stays 0.5 and no XP is given.
		Hold("Drink", 0.6f);
		Assert.Equal(0f, fill.fillAmount);
		Assert.Equal(0.5f, stats.CurrentThirst, 1);
		Assert.Equal(0, UserPrefs.CurrentLevelXP);

		// A full drink lifts thirst from 0.5 to 9.5 and gives 25 XP while thirsty.
		Hold("Drink", 1.4f);
		Assert.Equal(9.5f, stats.CurrentThirst, 1);
		Assert.Equal(25, UserPrefs.CurrentLevelXP);
		Assert.True(QuestManager.Instance.TaskObj[0].isQuestCompleted);

		// From 9.5 a further drink stops at MaxThirst and gives only 2 XP, 25 to 27.
		Hold("Drink", 1.4f);
		Assert.Equal(stats.MaxThirst, stats.CurrentThirst);
		Assert.Equal(27, UserPrefs.CurrentLevelXP);
	}

	[Fact]
	public void HungerAndThirstFallOverTimeAndTheHudFollowsTheLeader()
	{
		Play.NewGame();
		PlayerStatsSystem stats = Stats(Play.Leader);
		float hunger = stats.CurrentHunger, thirst = stats.CurrentThirst;
		// Over 40 seconds hunger should fall by about 0.095 and thirst by about 0.135.
		Play.Wait(40f);
		Assert.InRange(hunger - stats.CurrentHunger, 0.085f, 0.105f);
		Assert.InRange(thirst - stats.CurrentThirst, 0.125f, 0.145f);

		// With thirst down to 4, hunger falls about twice as fast, 0.17 to 0.21 over the next 40
		// seconds.
		stats.CurrentThirst = 4;
		hunger = stats.CurrentHunger;
		Play.Wait(40f);
		Assert.InRange(hunger - stats.CurrentHunger, 0.17f, 0.21f);

		// Hunger 0.4 must read 0.04 on both the leader's bar and the top bar, so bars show the
		// value over 10; the hunger bar's Animator runs at this low value, and the thirst bar's,
		// near 4, stays off.
		stats.CurrentHunger = 0.4f;
		Play.Wait(0.04f);
		PlayerSelectionSystem top = Play.Find("TopStats").GetComponent<PlayerSelectionSystem>();
		Assert.Equal(0.04f, stats.PlayerStatsHandler.HungerBar.fillAmount, 3);
		Assert.Equal(0.04f, top.Hunger.fillAmount, 3);
		Assert.Equal(stats.CurrentThirst / 10, top.Thirst.fillAmount, 3);
		Assert.True(Play.Find("HungerBar").GetComponent<Animator>().enabled);
		Assert.False(Play.Find("ThirstBar").GetComponent<Animator>().enabled);
	}

	[Fact]
	public void HungerKillsALoneLeaderAndTheRevivedLeaderSwimsUpAgain()
	{
		Play.NewGame();
		GameObject fang = Play.Leader;
		Stats(fang).CurrentHunger = 0;
		Play.Wait(0.1f);
		Assert.True(Play.Shark.IsDeath);
		Assert.NotNull(GameObject.FindWithTag("PopUp"));

		// WatchVideo revives the shark with full hunger, and a second of up input must lift it
		// above y 21.
		Play.Click("WatchVideo");
		Assert.False(Play.Shark.IsDeath);
		Assert.Equal(Stats(fang).MaxHunger, Stats(fang).CurrentHunger);
		GameObject.FindWithTag("InGameHud").GetComponent<ControllerUi>().onUpButtonPress();
		Play.Axis("Vertical", 1);
		Play.Wait(1f);
		Assert.True(fang.transform.position.y > 21);
	}

	[Fact]
	public void HungerUntagsAPartnerAndALeaderWithPartnersHandsTheLeadOn()
	{
		Play.NewGameWithTwoPartners();
		GameObject fang = Play.Leader;
		// A starving partner only loses its tag; a starving leader with a partner left is
		// untagged, Tide leads and no revive popup shows.
		Stats(Play.Find("Finn")).CurrentHunger = 0;
		Play.Wait(0.1f);
		Assert.Equal("Untagged", Play.Find("Finn").tag);
		Assert.Equal(fang, Play.Leader);

		Stats(fang).CurrentHunger = 0;
		Play.Wait(0.1f);
		Assert.Equal("Untagged", fang.tag);
		Assert.Equal("Tide", Play.Leader.name);
		Assert.Null(GameObject.FindWithTag("PopUp"));
	}

	[Fact]
	public void GrabCarriesTheCarcassSlowlyAndGrabAgainDropsIt()
	{
		GameObject carcass = Carcass();
		Transform leader = Play.Leader.transform;
		// While carrying, Sprint and Eat hide, the carcass is parented to GrabPoint and stays
		// exactly on it, and a second of full forward input moves the leader about 3 units in z.
		Play.Click("Grab");
		Assert.False(Play.Find("Sprint").activeSelf || Play.Find("Eat").activeSelf);
		Assert.Equal(Play.Shark.GrabPoint, carcass.transform.parent);
		Play.Axis("Vertical", 1);
		float z = leader.position.z;
		Play.Wait(1f);
		Assert.InRange(leader.position.z - z, 2.9f, 3.1f);
		Assert.Equal(Play.Shark.GrabPoint.position, carcass.transform.position);

		// Dropping unparents the carcass and brings Sprint back; the same second of input now
		// moves about 15 units, five times the carrying speed, and the carcass stays put.
		Play.Click("Grab");
		Assert.Null(carcass.transform.parent);
		Assert.True(Play.Find("Sprint").activeSelf);
		Vector3 dropped = carcass.transform.position;
		z = leader.position.z;
		Play.Wait(1f);
		Assert.InRange(leader.position.z - z, 14.9f, 15.1f);
		Assert.Equal(dropped, carcass.transform.position);
	}

	[Fact]
	public void SleepTravelsToTheNextMorningAndWakesLeaderAndPartner()
	{
		Play.NewGame();
		// A saved partner record and a restart load Finn as a partner for this test.
		GameObject.FindWithTag("LevelManager").GetComponent<PlyerSaveData>().SaveUnit("Finn3", "Finn", "M", new Vector3(5, 20, 5), "FF0000");
		Play.Restart();
		Controller finn = Play.Find("Finn").GetComponent<Controller>();
		UniStormMobileWeatherSystem_C sky = Play.Find("UniStormSystemEditor").GetComponent<UniStormMobileWeatherSystem_C>();
		CanvasGroup hud = GameObject.FindWithTag("InGameHud").GetComponent<CanvasGroup>();
		int day = sky.dayCounter, xp = UserPrefs.CurrentLevelXP;
		Play.Click("Sleep");
		Assert.Equal(0f, hud.alpha);
		Assert.False(Play.Find("Sleep").activeSelf);

		// Within two seconds Finn's AI is off and the sky clock reads 6 o'clock the next day.
		Play.Wait(2f);
		Assert.False(finn.PartnerAI.enabled);
		Assert.Equal(day + 1, sky.dayCounter);
		Assert.Equal(6, sky.hourCounter);
		// The sleep XP is in by 8 seconds while the HUD is still hidden; by 9 seconds the HUD, the
		// Sleep button and Finn's AI are all back.
		Play.Wait(6f);
		Assert.Equal(xp + Constants.XpSleep, UserPrefs.CurrentLevelXP);
		Assert.Equal(0f, hud.alpha);

		Play.Wait(1f);
		Assert.Equal(1f, hud.alpha);
		Assert.True(Play.Find("Sleep").activeSelf && finn.PartnerAI.enabled);
	}

	[Fact]
	public void RoarPlaysTheClipAndHoldsTheLeaderThreeSeconds()
	{
		Play.NewGame();
		Play.Click("Roar");
		AudioSource voice = Play.Leader.GetComponent<AudioSource>();
		Assert.Equal(Play.Shark.RoarSound, voice.clip);
		Assert.True(voice.isPlaying);
		// Forward input does not move the leader from its start for 2.9 seconds, yet 0.3 seconds
		// later it is past z 1, so the roar holds it about 3 seconds.
		Play.Axis("Vertical", 1);
		Play.Wait(2.9f);
		Assert.Equal(new Vector3(0, 20, 0), Play.Leader.transform.position);
		Play.Wait(0.3f);
		Assert.True(Play.Leader.transform.position.z > 1);
	}
}
