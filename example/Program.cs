/*
 * Runs the game from a script on standard input. Main takes the save folder and scene file from
 * its arguments, prepares and loads the scene, then feeds each line, split into words, to Run,
 * which dispatches on the first word. Find turns words into an object, Send delivers a message
 * with a converted argument, and Show, prefs and Format print state. A failing command prints an
 * error and reading goes on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The host: loads the scene, steps the engine and turns lines of standard input into the
/// player's input. Commands: wait, axis, press, release, key, touch, click, send, show, prefs.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		// Invariant culture, so the ToString calls in Format print numbers with a dot on any
		// machine.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string saveFolder = Path.GetFullPath(args.Length > 0 ? args[0] : Directory.GetCurrentDirectory());
		string scene = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "Scene.json");
		Directory.CreateDirectory(saveFolder);

		Engine.Reset();
		Application.persistentDataPath = saveFolder;
		Engine.LoadScene(scene);
		Engine.Step(0.1f);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines whose first word starts with # are skipped.
			if (w.Length == 0 || w[0].StartsWith("#"))
			{
				continue;
			}
			try
			{
				Run(w);
			}
			catch (Exception e)
			{
				// Too few words, an unparsable number or an unknown name all end here; the line is
				// reported and the loop goes on.
				Console.WriteLine("error: " + line + ": " + e.Message);
			}
		}
		return 0;
	}

	static void Run(string[] w)
	{
		int next;
		switch (w[0])
		{
		case "wait":
			Engine.Step(Number(w[1]));
			break;
		case "axis":
			CrossPlatformInputManager.SetAxis(w[1], Number(w[2]));
			break;
		case "press":
			CrossPlatformInputManager.SetButtonDown(w[1]);
			break;
		case "release":
			CrossPlatformInputManager.SetButtonUp(w[1]);
			break;
		case "key":
			// Key names match ignoring case; any second word but down releases the key.
			Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), w[2] == "down");
			break;
		case "touch":
			// Words pair up as x y: touch 10 20 30 gives one touch at (10, 20), and a bare touch
			// gives none.
			Vector2[] touches = new Vector2[(w.Length - 1) / 2];
			for (int i = 0; i < touches.Length; i++)
			{
				touches[i] = new Vector2(Number(w[1 + 2 * i]), Number(w[2 + 2 * i]));
			}
			Input.SetTouches(touches);
			break;
		case "click":
			if (!Engine.Click(Find(w, 1, w.Length, out next)))
			{
				Console.WriteLine("not clickable: " + string.Join(" ", w, 1, w.Length - 1));
			}
			break;
		case "send":
			// The last word is held back for the method name. For send Big Shark SetSpeed 2, Find
			// tries Big Shark SetSpeed, then Big Shark; on a match next is 3, so SetSpeed gets the
			// argument 2.
			GameObject target = Find(w, 1, w.Length - 1, out next);
			Send(target, w[next], next + 1 < w.Length ? string.Join(" ", w, next + 1, w.Length - next - 1) : null);
			Engine.Step(0.02f);
			break;
		case "show":
			Show(Find(w, 1, w.Length, out next));
			break;
		case "prefs":
			foreach (FieldInfo f in typeof(UserPrefs).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				Console.WriteLine("UserPrefs." + f.Name + " = " + Format(f.GetValue(null)));
			}
			break;
		default:
			Console.WriteLine("unknown command: " + w[0] + " (wait, axis, press, release, key, touch, click, send, show, prefs)");
			break;
		}
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The object named by the longest run of words w[from..next-1], next <= end (names may hold
	/// spaces): the first active one, else the first of any.
	/// </summary>
	static GameObject Find(string[] w, int from, int end, out int next)
	{
		// Longest run first, one word shorter each time, so a name containing spaces wins over a
		// shorter name that is its prefix; with no words the loop is skipped and the exception
		// below is thrown.
		for (next = end; next > from; next--)
		{
			List<GameObject> found = Engine.FindAll(string.Join(" ", w, from, next - from));
			foreach (GameObject go in found)
			{
				if (go.activeInHierarchy) return go;
			}
			if (found.Count > 0) return found[0];
		}
		throw new Exception("no object named " + (from < w.Length ? w[from] : "(none)"));
	}

	/// <summary>SendMessage, with the argument converted to the receiving method's parameter type.</summary>
	static void Send(GameObject go, string method, string arg)
	{
		if (arg == null)
		{
			go.SendMessage(method);
			return;
		}
		object value = arg;
		// The first component with a one-parameter method of that name decides the type; if none
		// has one, the raw string is sent.
		foreach (Component c in go.GetComponents<Component>())
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m != null && m.GetParameters().Length == 1)
			{
				Type t = m.GetParameters()[0].ParameterType;
				// Enums parse by name ignoring case, object gets the string, anything else goes
				// through Convert.ChangeType: for a float parameter, 2.5 becomes 2.5f.
				value = t.IsEnum ? Enum.Parse(t, arg, true) : t == typeof(object) ? arg : Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
				break;
			}
		}
		go.SendMessage(method, value);
	}

	static void Show(GameObject go)
	{
		Console.WriteLine(go.name + " (tag " + go.tag + ", active " + go.activeSelf + ")");
		foreach (Component c in go.GetComponents<Component>())
		{
			Console.WriteLine("  " + c.GetType().Name);
			if (c is UnityEngine.Behaviour) Console.WriteLine("    enabled = " + ((UnityEngine.Behaviour)c).enabled);
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Console.WriteLine("    " + f.Name + " = " + Format(f.GetValue(c)));
			}
			// Only read-write, non-indexed properties declared by UnityEngine component types
			// print; Behaviour and MonoBehaviour ones are left out, so enabled does not print
			// twice.
			foreach (PropertyInfo p in c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				// Settable properties of the engine's own components (fillAmount, localEulerAngles, ...).
				if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.DeclaringType.IsSubclassOf(typeof(Component)) && p.DeclaringType.Namespace != null && p.DeclaringType.Namespace.StartsWith("UnityEngine") && p.DeclaringType != typeof(Behaviour) && p.DeclaringType != typeof(MonoBehaviour))
				{
					Console.WriteLine("    " + p.Name + " = " + Format(p.GetValue(c)));
				}
			}
			// What the fields leave out: on or off, the turn, the animator's values and the fog.
			if (c is Animator)
			{
				foreach (FieldInfo f in typeof(Animator).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
				{
					Console.WriteLine("    " + f.Name + " = " + Format(f.GetValue(c)));
				}
			}
			if (c is Camera) Console.WriteLine("    RenderSettings.fog = " + RenderSettings.fog);
		}
	}

	static string Format(object value)
	{
		// Tested before the null check: Unity equality makes a destroyed object equal null, so it
		// prints null, not its name.
		if (value is UnityEngine.Object)
		{
			UnityEngine.Object o = (UnityEngine.Object)value;
			return o == null ? "null" : o.name;
		}
		if (value == null) return "null";
		if (value is Hashtable)
		{
			List<string> pairs = new List<string>();
			foreach (DictionaryEntry e in (Hashtable)value) pairs.Add(Format(e.Key) + "=" + Format(e.Value));
			// Sorted ordinally so output does not hang on hash order: b=1 and a=2 print as {a=2,
			// b=1}.
			pairs.Sort(StringComparer.Ordinal);
			return "{" + string.Join(", ", pairs) + "}";
		}
		// Strings, though enumerable, go to ToString; other collections print their items,
		// formatted recursively, in brackets.
		if (value is IEnumerable && !(value is string))
		{
			List<string> items = new List<string>();
			foreach (object item in (IEnumerable)value) items.Add(Format(item));
			return "[" + string.Join(", ", items) + "]";
		}
		return value.ToString();
	}
}
