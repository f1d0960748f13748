using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// Plays the example's scene in a save folder of its own, as the host and a player do.
public static class Play
{
	public static string Folder;

	public static void NewGame()
	{
		Folder = Path.Combine(Path.GetTempPath(), "shark-tests", Guid.NewGuid().ToString("N"));
		Restart();
	}

	// A new game saved with two partners, Finn (male) and Tide (female), then started again.
	public static void NewGameWithTwoPartners()
	{
		NewGame();
		PlyerSaveData save = GameObject.FindWithTag("LevelManager").GetComponent<PlyerSaveData>();
		save.SaveUnit("Finn3", "Finn", "M", new Vector3(5, 20, 5), "FF0000");
		save.SaveUnit("Tide4", "Tide", "F", new Vector3(-5, 20, 5), "FF0000");
		Restart();
	}

	// Quits and starts the game again on the same save.
	public static void Restart()
	{
		Engine.Reset();
		Application.persistentDataPath = Folder;
		Engine.LoadScene(Path.Combine(AppContext.BaseDirectory, "Scene.json"));
		Engine.Step(1.5f);
	}

	public static void Wait(float seconds) { Engine.Step(seconds); }

	public static GameObject Leader { get { return GameObject.FindWithTag("Player"); } }
	public static Controller Shark { get { return Leader.GetComponent<Controller>(); } }

	// The first object of that name, an active one before an inactive one.
	public static GameObject Find(string name)
	{
		GameObject found = null;
		foreach (GameObject go in Engine.FindAll(name))
		{
			if (go.activeInHierarchy) return go;
			if (found == null) found = go;
		}
		return found;
	}

	public static void Click(string name)
	{
		Assert.True(Engine.Click(Find(name)), "not clickable: " + name);
	}

	public static void Press(string button) { CrossPlatformInputManager.SetButtonDown(button); }
	public static void Release(string button) { CrossPlatformInputManager.SetButtonUp(button); }
	public static void Axis(string name, float value) { CrossPlatformInputManager.SetAxis(name, value); }

	// Places the leader, as a player swimming there would.
	public static void SwimTo(Vector3 position)
	{
		Leader.transform.position = position;
		Engine.Step(0.1f);
	}
}
