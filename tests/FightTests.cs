/*
 * Checks combat: plain and pounce attacks, power and electric special attacks, respawning animals,
 * and the leader's death, revive and handover to a partner. StartWith saves special attack
 * charges, and optionally a partner, then restarts so the game loads them. UnderTurnedParent puts
 * an animal under a Herd object turned 90 degrees, so markers and homing must use world positions.
 * Choose fires the click of the one marker aimed at a given enemy. Tests drive fights with clicks,
 * SendMessage and Play.Wait and read health, tags, UserPrefs and quest counters.
 */
using UnityEngine;
using UnityEngine.UI;
using BehaviorDesigner.Runtime;
using Xunit;

public class FightTests
{
	static Charactor Turtle { get { return Play.Find("Turtle").GetComponent<Charactor>(); } }

	// A saved game that holds special attack charges (and a partner, when named).
	static void StartWith(int power, int electric, string partner)
	{
		Play.NewGame();
		if (partner != null)
		{
			GameObject.FindWithTag("LevelManager").GetComponent<PlyerSaveData>().SaveUnit(partner + "3", partner, "F", new Vector3(5, 20, 5), "FF0000");
		}
		UserPrefs.PowerAttack = power;
		UserPrefs.ElectricAttack = electric;
		UserPrefs.Save();
		Play.Restart();
	}

	// The animal under a parent turned a quarter round about it, as a herd object may hold it.
	static void UnderTurnedParent(GameObject animal)
	{
		// The herd sits at the animal's own position, and the parent setter keeps world position,
		// so the animal does not move while its parent turns.
		GameObject herd = new GameObject("Herd");
		herd.transform.position = animal.transform.position;
		herd.transform.rotation = Quaternion.Euler(0, 90, 0);
		animal.transform.parent = herd.transform;
	}

	static void Choose(GameObject enemy)
	{
		foreach (GameObject t in GameObject.FindGameObjectsWithTag("Target"))
		{
			if (t.GetComponent<ElectricAttakMarkTarget>().Target.gameObject == enemy) t.GetComponent<Button>().onClick.Invoke();
		}
		Play.Wait(0.02f);
	}

	[Fact]
	public void AttackHitsOnceASecondUsesPackKillsLaysCarcassAndRespawns()
	{
		StartWith(0, 0, "Finn");
		// An attack with nothing in reach still sets one of the two attack triggers but gives no
		// XP.
		Play.Click("Attack");
		Assert.Equal(0, UserPrefs.CurrentLevelXP);
		Assert.True(Play.Shark.CharactorAnimator.GetTrigger("PounceAttack") || Play.Shark.CharactorAnimator.GetTrigger("JumpAttack"));

		Charactor turtle = Turtle;
		Play.SwimTo(new Vector3(0, 20, 28));
		// Two hits leave the turtle at 5 health, give 3 to 6 XP, show its health bar and set the
		// partner's tree EnemyTarget to it; the bar is gone 2.1 seconds later.
		Play.Click("Attack");
		Play.Click("Attack");
		Assert.Equal(5, turtle.getHealth());
		Assert.InRange(UserPrefs.CurrentLevelXP, 3, 6);
		Assert.NotNull(GameObject.Find("EnemyHealthBar(Clone)"));
		Assert.Equal(turtle.gameObject, GameObject.FindWithTag("PlayerPartner").GetComponent<BehaviorTree>().GetVariable("EnemyTarget"));
		Play.Wait(2.1f);
		Assert.Null(GameObject.Find("EnemyHealthBar(Clone)"));

		// After 0.1 seconds of held Space the turtle reads 15 health with an empty pack, so it
		// spent the pack to refill; within 2.1 more seconds it dies, adding XpKillAnimal to 12 to
		// 24 hit XP, one kill to the first kill quest and a blood spread child.
		Input.SetKey(KeyCode.Space, true);
		Play.Wait(0.1f);
		Assert.Equal(15, turtle.getHealth());
		Assert.Equal(0, turtle.getHealthPack());
		Play.Wait(2.1f);
		Input.SetKey(KeyCode.Space, false);
		Assert.Equal("Dead", turtle.tag);
		Assert.InRange(UserPrefs.CurrentLevelXP, 12 + Constants.XpKillAnimal, 24 + Constants.XpKillAnimal);
		Assert.Equal(1, QuestManager.Instance.KillObjects[0].killNumberOfObject);
		Assert.NotNull(turtle.transform.Find("bloodSpread(Clone)"));

		// Four seconds on, the carcass lies upside down and a new Turtle tagged Enemy stands
		// within 45 units of TurtleArea.
		Play.Wait(4f);
		Assert.True(turtle.transform.up.y < -0.99f);
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject respawned = System.Array.Find(enemies, e => e.name == "Turtle");
		Assert.True(Vector3.Distance(GameObject.Find("TurtleArea").transform.position, respawned.transform.position) <= 45);
	}

	[Fact]
	public void PounceHitsHalfASecondLaterWithFourTimesTheDexterityBonus()
	{
		Play.NewGame();
		// With dexterity 5 saved, the pounce has done nothing at 0.4 seconds and by 0.6 has taken
		// PlayerMakeDamage plus 4 from 15.
		UserPrefs.dexterity = 5;
		UserPrefs.Save();
		Play.Restart();
		Play.SwimTo(new Vector3(0, 10, 30));
		Play.Click("JumpAttack");
		Play.Wait(0.4f);
		Assert.Equal(15, Turtle.getHealth());
		Play.Wait(0.2f);
		Assert.Equal(15 - Constants.PlayerMakeDamage - 4, Turtle.getHealth());
	}

	[Fact]
	public void PowerAttackPlacesMarkersSlowsTimeAndEachMarkerHitsFor55()
	{
		StartWith(1, 0, null);
		// Out of reach the click keeps the charge and places no markers.
		Play.Click("PowerAttack");
		Assert.Equal(1, UserPrefs.PowerAttack);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Target"));

		// The markers still sit on the turtle's points on screen.
		UnderTurnedParent(Turtle.gameObject);
		Play.SwimTo(new Vector3(0, 20, 28));
		// In reach it places three markers, spends the charge, shows the lock, hides the controls
		// and by 0.3 seconds slows time to 0.01; a marker must sit within 2 screen units of its
		// named point on the turtle.
		Play.Click("PowerAttack");
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Target").Length);
		Assert.Equal(0, UserPrefs.PowerAttack);
		Assert.True(Play.Find("PowerAttackLock").activeSelf);
		Assert.False(Play.Find("Controlls").activeSelf);
		Play.Wait(0.3f);
		Assert.Equal(0.01f, Time.timeScale);
		PowerAttackTarget marker = GameObject.FindWithTag("Target").GetComponent<PowerAttackTarget>();
		Vector3 point = Camera.main.WorldToScreenPoint(Turtle.transform.Find(marker.inSidePlacement).position);
		Assert.True(Vector3.Distance(point, marker.TargetMarkImage.rectTransform.position) < 2);

		// The first marker click empties the turtle's pack and the second kills it.
		Play.Click("PowerAttackTarget(Clone)");
		Assert.Equal(0, Turtle.getHealthPack());
		Play.Click("PowerAttackTarget(Clone)");
		Assert.Equal("Dead", Turtle.tag);
		// Five seconds later time and controls are back, a claw splash shows, one gem is given,
		// and the spent charge is still 0 after a restart.
		Play.Wait(5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Play.Find("Controlls").activeSelf);
		Assert.True(Play.Find("ClawSplash1").activeSelf || Play.Find("ClawSplash2").activeSelf || Play.Find("ClawSplash3").activeSelf);
		Assert.Equal(1, UserPrefs.Gems);
		Play.Restart();
		Assert.Equal(0, UserPrefs.PowerAttack);
	}

	[Fact]
	public void ElectricAttackMarksHomesInAndKillsEvenARespawnedAnimal()
	{
		StartWith(0, 2, null);
		// A click before choosing shows three markers and swaps the button sprite; a second click
		// clears them.
		Play.Click("ElectricAttack");
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Target").Length);
		Assert.Equal("electric-attack-p", Play.Find("ElectricAttack").GetComponent<Image>().sprite.name);
		Play.Click("ElectricAttack");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Target"));

		UnderTurnedParent(Turtle.gameObject);
		// Choosing the turtle spends one of the two charges; within 4 seconds it is dead, giving
		// no XP but one gem.
		Play.Click("ElectricAttack");
		Choose(Turtle.gameObject);
		Assert.Equal(1, UserPrefs.ElectricAttack);
		Play.Wait(4f);
		Assert.Equal("Dead", Turtle.tag);
		Assert.Equal(0, UserPrefs.CurrentLevelXP);
		Assert.Equal(1, UserPrefs.Gems);

		Play.Wait(4f);
		GameObject respawned = System.Array.Find(GameObject.FindGameObjectsWithTag("Enemy"), e => e.name == "Turtle");
		// Started 40 units back in z, the leader closes to under 18 units and kills the respawned
		// turtle within 6 seconds; a second gem is given and, with no charges left, the lock
		// shows.
		Play.SwimTo(respawned.transform.position + new Vector3(0, 0, -40));
		Play.Click("ElectricAttack");
		Choose(respawned);
		Play.Wait(6f);
		Assert.Equal("Dead", respawned.tag);
		Assert.True(Vector3.Distance(Play.Leader.transform.position, respawned.transform.position) < 18);
		Assert.Equal(2, UserPrefs.Gems);
		Assert.True(Play.Find("ElectricAttackLock").activeSelf);
	}

	[Fact]
	public void StruckLeaderDiesAndTheReviveVideoBringsItBack()
	{
		Play.NewGame();
		GameObject fang = Play.Leader;
		GameObject turtle = Play.Find("Turtle");
		// One strike takes health from 100 to 95, shows the blood splash and sets both health bars
		// to 0.95, health over 100.
		turtle.SendMessage("Attack");
		Play.Wait(0.02f);
		Assert.Equal(95, Play.Shark.getHealth());
		Assert.True(Play.Find("BloodSplash").activeSelf);
		Assert.Equal(0.95f, Play.Find("TopStats").GetComponent<PlayerSelectionSystem>().Health.fillAmount, 3);
		Assert.Equal(0.95f, Play.Shark.GetComponent<PlayerStatsSystem>().PlayerStatsHandler.HealthBar.fillAmount, 3);

		// Twenty strikes in all kill the leader and leave Play.Leader null; after 4.1 seconds
		// WatchVideo brings the same shark back at 100 health, able to roar.
		for (int i = 0; i < 19; i++) turtle.SendMessage("Attack");
		Assert.True(fang.GetComponent<Controller>().IsDeath);
		Assert.Null(Play.Leader);
		Play.Wait(4.1f);
		Play.Click("WatchVideo");
		Assert.Equal(fang, Play.Leader);
		Assert.Equal(100, Play.Shark.getHealth());
		Play.Click("Roar");
		Assert.True(Play.Shark.isRoar);
	}

	[Fact]
	public void StruckLeaderWithAPartnerHandsOverAndComesBackAsPartner()
	{
		StartWith(0, 0, "Finn");
		GameObject fang = Play.Leader;
		// Ten rival strikes kill the leader; Finn leads at once and no revive popup shows.
		for (int i = 0; i < 10; i++) Play.Find("RivalShark").SendMessage("Attack");
		Play.Wait(0.02f);
		Assert.Equal("Finn", Play.Leader.name);
		Play.Wait(5f);
		Assert.Null(GameObject.FindWithTag("PopUp"));

		GameObject finn = Play.Leader;
		// When Finn dies too, the video revives Finn as the only Player; Fang stays dead until, 6
		// seconds on, it is an inactive partner at 100 health.
		for (int i = 0; i < 10; i++) Play.Find("RivalShark").SendMessage("Attack");
		Play.Wait(4.1f);
		Play.Click("WatchVideo");
		Assert.Equal(finn, Play.Leader);
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
		Assert.True(fang.GetComponent<Controller>().IsDeath);
		Play.Wait(6f);
		Assert.Equal("PlayerPartner", fang.tag);
		Assert.False(fang.GetComponent<Controller>().isActive);
		Assert.Equal(100, fang.GetComponent<Controller>().getHealth());
	}

	[Fact]
	public void ALeaderBackAsPartnerLeavesEachPartnersTreeOnItself()
	{
		Play.NewGameWithTwoPartners();
		GameObject fang = Play.Leader;
		for (int i = 0; i < 10; i++) Play.Find("RivalShark").SendMessage("Attack");
		// 15.1 seconds after Fang dies it is a partner again beside one other, and each partner's
		// tree Self variable must still name that partner.
		Play.Wait(15.1f);
		Assert.Equal("PlayerPartner", fang.tag);
		GameObject[] partners = GameObject.FindGameObjectsWithTag("PlayerPartner");
		Assert.Equal(2, partners.Length);
		foreach (GameObject partner in partners)
		{
			Assert.Same(partner, partner.GetComponent<Controller>().PartnerAI.GetVariable("Self"));
		}
	}
}
