/*
 * Checks the world systems around the leader: map blips, the weather clock, the staged switch-on
 * behind the loading screen, the activity range putting enemies and effects to sleep and waking
 * them, sardine behaviour groups, the hunter's arrow and the HUD fade-in. Most tests run
 * Play.NewGame. The loading and HUD tests use LoadNewGame instead, so they can watch the first
 * second. Private reads non-public fields by reflection to inspect what the sardine groups
 * gathered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
	static string Text(string name) { return Play.Find(name).GetComponent<Text>().text; }
	static Transform Blip(string name) { return Play.Find(name).transform; }

	// A new game loaded but not yet run.
	static void LoadNewGame()
	{
		// Takes the same steps as Play.Restart on a fresh folder but leaves out its 1.5 s step, so
		// the scene is still at time zero.
		Play.Folder = Path.Combine(Path.GetTempPath(), "shark-tests", Guid.NewGuid().ToString("N"));
		Engine.Reset();
		Application.persistentDataPath = Play.Folder;
		Engine.LoadScene(Path.Combine(AppContext.BaseDirectory, "Scene.json"));
	}

	static T Private<T>(object owner, string field)
	{
		// Reads a non-public instance field of the owner's runtime type. Private fields declared
		// on a base type are not found, and a wrong name gives a null FieldInfo and so a
		// NullReferenceException; a mismatched T fails at the cast.
		return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	[Fact]
	public void MapPlacesTheLeaderAndAreasAndCentresOnTheLeader()
	{
		Play.NewGame();
		Play.Axis("Vertical", 1);
		Play.Axis("Horizontal", 1);
		Play.Wait(1f);
		Play.Axis("Vertical", 0);
		Play.Axis("Horizontal", 0);
		// The leader swims and turns for one second, then spends a second with the stick centred
		// so it settles before the map reads its position.
		Play.Wait(1f);
		Play.Click("MapButton");
		Vector3 p = Play.Leader.transform.position;
		// Map coordinates are (world + 1250) / 2.5 on both axes, with world z shown as map y. For
		// example, world 0 lands at 500, and the turtle's map y of 512 stands for world z 30.
		Assert.Equal((p.x + 1250) / 2.5f, Blip("PlayerBlip").localPosition.x, 1);
		Assert.Equal((p.z + 1250) / 2.5f, Blip("PlayerBlip").localPosition.y, 1);
		// The heading arrow turns by the negative of the leader's yaw, compared modulo 360
		// degrees.
		Assert.Equal(0f, Mathf.DeltaAngle(-Play.Leader.transform.eulerAngles.y, Blip("Heading").localEulerAngles.z), 1);
		Assert.Equal(512f, Blip("TurtleBlip").localPosition.y, 2);
		Assert.Equal(560f, Blip("SeaHorseBlip").localPosition.y, 2);
		Assert.Equal(524f, Blip("DenBlip1").localPosition.x, 2);
		// The map scrolls so that its vertical position is (z + 1250) / 2500, which centres it on
		// the leader.
		Assert.Equal((p.z + 1250) / 2500, Play.Find("MapPanel").GetComponent<ScrollRect>().verticalNormalizedPosition, 3);
	}

	[Fact]
	public void ClockShowsTheWeatherSystemAndPresetsApplyAtOnce()
	{
		Play.NewGame();
		// At the start the clock texts mirror the weather system, showing 10:00, heavy rain and
		// 70°.
		Assert.Equal("Current Time:10:00", Text("ClockText"));
		Assert.Equal("Date:6/1/2015", Text("DateText"));
		Assert.Equal("Current Weather:Heavy Rain", Text("WeatherText"));
		Assert.Equal("Current Temperature:70°", Text("TempText"));

		ClockUniStorm clock = Play.Find("Clock").GetComponent<ClockUniStorm>();
		UniStormMobileWeatherSystem_C sky = Play.Find("UniStormSystemEditor").GetComponent<UniStormMobileWeatherSystem_C>();
		clock.use12hourclock = true;
		sky.hourCounter = 15;
		sky.minuteCounter = 5;
		// A preset applies at once: LightSnow sets weatherString to "Light Rain" without any step
		// being run. After one step, FallingLeaves changes the weather, the date and the
		// temperature to 20°, and the 12-hour setting shows hour 15, minute 5 as 3:05 PM.
		clock.changeWeather(ClockUniStorm.weatherType.LightSnow);
		Assert.Equal("Light Rain", sky.weatherString);
		clock.changeWeather(ClockUniStorm.weatherType.FallingLeaves);
		Play.Wait(0.1f);
		Assert.Equal("Current Time:3:05 PM", Text("ClockText"));
		Assert.Equal("Date:8/1/2015", Text("DateText"));
		Assert.Equal("Current Weather:Falling Leaves", Text("WeatherText"));
		Assert.Equal("Current Temperature:20°", Text("TempText"));
	}

	[Fact]
	public void LoadingScreenSwitchesThePacksOnInTurnThenGoes()
	{
		LoadNewGame();
		// The loading popup appears at once and the packs switch on in turn. Terrain is on by
		// about 1.05 s, Plants and Rocks follow on the next two 0.1 s steps, and then the popup is
		// gone.
		Engine.Step(0.1f);
		Assert.NotNull(GameObject.Find("Loading(Clone)"));
		Assert.False(Play.Find("Terrain").activeSelf);
		Engine.Step(0.95f);
		Assert.True(Play.Find("Terrain").activeSelf);
		Assert.False(Play.Find("Plants").activeSelf);
		Engine.Step(0.1f);
		Assert.True(Play.Find("Plants").activeSelf);
		Assert.False(Play.Find("Rocks").activeSelf);
		Engine.Step(0.1f);
		Assert.True(Play.Find("Rocks").activeSelf);
		Assert.Null(GameObject.Find("Loading(Clone)"));
	}

	[Fact]
	public void ActivityRangeWakesAndSleepsEnemiesAndEffects()
	{
		Play.NewGame();
		GameObject turtle = Play.Find("Turtle");
		NavMeshAgent agent = turtle.GetComponent<NavMeshAgent>();
		Light glow = Play.Find("Glow").GetComponent<Light>();
		// Near the start only the nearby bubbles and glow are on; the far ones stay off.
		Assert.False(Play.Find("FarBubbles").GetComponent<ParticleSystem>().isPlaying);
		Assert.False(Play.Find("FarGlow").GetComponent<Light>().enabled);
		Assert.True(Play.Find("Bubbles").GetComponent<ParticleSystem>().isPlaying && glow.enabled);

		// At 300 units away, the turtle's behaviour tree, agent and animator are all off, and so
		// are the near bubbles and glow.
		Play.SwimTo(new Vector3(0, 20, 300));
		Play.Wait(1f);
		Assert.False(turtle.GetComponent<BehaviorTree>().enabled || agent.enabled || turtle.GetComponent<Animator>().enabled);
		Assert.False(Play.Find("Bubbles").GetComponent<ParticleSystem>().isPlaying || glow.enabled);

		float offset = agent.baseOffset;
		Play.SwimTo(new Vector3(0, 20, 0));
		Play.Wait(2f);
		Assert.True(turtle.GetComponent<BehaviorTree>().enabled && agent.enabled && turtle.GetComponent<Animator>().enabled);
		// Coming back switches all three on again, and the agent's baseOffset ends higher than
		// before.
		Assert.True(agent.baseOffset > offset);
		Assert.True(glow.enabled);

		// An enemy with no agent still wakes its animator.
		UnityEngine.Object.Destroy(agent);
		Play.SwimTo(new Vector3(0, 20, 300));
		Play.Wait(1f);
		Play.SwimTo(new Vector3(0, 20, 0));
		Assert.True(turtle.GetComponent<Animator>().enabled);
	}

	[Fact]
	public void AgentGroupsGatherTheTreesOfTheSardines()
	{
		Play.NewGame();
		GameObject group = Play.Find("SardineGroup");
		BehaviorTree[] second = Play.Find("SardineSecond").GetComponents<BehaviorTree>();
		global::Behaviour behaviour = group.GetComponent<global::Behaviour>();
		// The group's Behaviour, the type in the global namespace rather than
		// UnityEngine.Behaviour, gathers two entries in agentBehaviorTreeGroup. It takes the
		// second tree on SardineSecond as its secondary leader and lists three agents, including
		// SardineSecond's first tree, while GroupFormation lists four.
		Assert.Equal(2, Private<Dictionary<int, BehaviorTree>>(behaviour, "agentBehaviorTreeGroup").Count);
		Assert.Same(second[1], Private<BehaviorTree>(behaviour, "secondaryLeaderBehaviorTree"));
		List<BehaviorTree> agents = Private<List<BehaviorTree>>(behaviour, "agents");
		Assert.Equal(3, agents.Count);
		Assert.Contains(second[0], agents);
		Assert.Equal(4, Private<List<BehaviorTree>>(group.GetComponent<GroupFormation>(), "agents").Count);
	}

	[Fact]
	public void HunterShootsACopyOfTheArrowForAMoment()
	{
		Play.NewGame();
		GameObject arrow = Play.Find("Hunter").transform.Find("Arrow").gameObject;
		// InitArrow is sent as a message, so it reaches every component on Hunter that has a
		// method of that name. A shot hides the arrow and puts a copy at its position; after 1.8 s
		// the copy is gone and the arrow shows again.
		Play.Find("Hunter").SendMessage("InitArrow");
		Play.Wait(0.02f);
		Assert.False(arrow.activeSelf);
		Assert.Equal(arrow.transform.position, GameObject.Find("Arrow(Clone)").transform.position);
		Play.Wait(1.8f);
		Assert.True(arrow.activeSelf);
		Assert.Null(GameObject.Find("Arrow(Clone)"));

		Play.Find("Hunter").SendMessage("InitArrow");
		Play.Wait(1f);
		// Two shots one second apart leave a single copy in place, and the arrow is back by two
		// seconds after the later shot.
		Play.Find("Hunter").SendMessage("InitArrow");
		Play.Wait(1f);
		Assert.False(arrow.activeSelf);
		Assert.Single(Engine.FindAll("Arrow(Clone)"));
		Play.Wait(1f);
		Assert.True(arrow.activeSelf);
		Assert.Null(GameObject.Find("Arrow(Clone)"));
	}

	[Fact]
	public void HudAndTutorialShowASecondAfterTheStart()
	{
		LoadNewGame();
		// Half a second in, the HUD is transparent and the tutorial is hidden; both appear by 1.1
		// s.
		Engine.Step(0.5f);
		Assert.Equal(0f, GameObject.FindWithTag("InGameHud").GetComponent<CanvasGroup>().alpha);
		Assert.False(Play.Find("Tutorial").activeSelf);
		Engine.Step(0.6f);
		Assert.Equal(1f, GameObject.FindWithTag("InGameHud").GetComponent<CanvasGroup>().alpha);
		Assert.True(Play.Find("Tutorial").activeSelf);
	}
}
