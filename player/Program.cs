// The start: builds a scene in code and plays the engine's and the device's part, reading commands from stdin.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		int scene = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 0;
		EngineHost.SceneBuilder = Scenes.Build;
		EngineHost.LoadScene(scene);
		string line;
		// Reading stops on end of input, on a quit request from the engine, or when Run returns
		// false for "quit"; the exit code is 0 in every case.
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with "#" are skipped, so Run always gets at least one
			// word.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			try
			{
				// A failing command, including a missing argument that indexes past the word
				// array, is printed as an error and the next line is still read.
				if (!Run(line)) break;
			}
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				// Call and Get go through reflection, which wraps the member's own exception, so
				// the loop above unwraps it before printing.
				Console.WriteLine("error: " + line + ": " + e.GetType().Name + ": " + e.Message);
			}
		}
		return 0;
	}

	static void Frames(int n)
	{
		// Stops early if a stepped frame requests quitting.
		for (int i = 0; i < n && !EngineHost.QuitRequested; i++) EngineHost.Step();
	}

	/// <summary>Runs one command; false ends the program.</summary>
	public static bool Run(string line)
	{
		string[] w = Words(line);
		switch (w[0])
		{
			case "quit":
				return false;
			case "wait":
				float seconds = F(w[1]);
				// The 1e-4 margin keeps float rounding in t from adding one extra step when
				// seconds is a whole multiple of FrameStep.
				for (float t = 0; t < seconds - 1e-4f && !EngineHost.QuitRequested; t += EngineHost.FrameStep) EngineHost.Step();
				break;
			case "key":
				// "LeftShift+Tab": each key goes down a frame after the one before and is held until the later ones are up.
				string[] keys = w[1].Split('+');
				for (int k = 0; k < keys.Length; k++)
				{
					// The second argument drops by two per key: for "LeftShift+Tab" it is 3, then
					// 1. A name that is not a KeyCode goes to Input.KeyFromName.
					Input.PressKey(Enum.TryParse(keys[k], true, out KeyCode code) ? code : Input.KeyFromName(keys[k]), 2 * (keys.Length - k) - 1);
					Frames(1);
				}
				// After the last press, steps as many more frames as there were keys.
				Frames(keys.Length);
				break;
			case "touch":
				var from = new Vector2(F(w[1]), F(w[2]));
				var to = w.Length >= 5 ? new Vector2(F(w[3]), F(w[4])) : from;
				Input.QueueTouch(from, to);
				// Four frames let the queued touch run from its start point to its end point.
				Frames(4);
				break;
			case "call":
				Call(w[1], w[2], w.Skip(3).ToArray());
				break;
			case "get":
				Get(w[1], w[2]);
				break;
			case "screen":
				PrintScreen();
				break;
			case "offer":
				// The server's part: the scene's unlock SDK gets an offer of one resource.
				var batch = (Batch.BatchPlugin)UnityEngine.Object.FindObjectOfType(typeof(Batch.BatchPlugin)) ?? throw new ArgumentException("no BatchPlugin in this scene");
				batch.DeliverOffer(new Batch.Offer(null, new[] { new Batch.Resource(w[1], int.Parse(w[2], CultureInfo.InvariantCulture)) }));
				break;
			case "alert":
				// Takes the rest of the line rather than w[1], so a button label with spaces needs
				// no quotes, as in "alert No Thanks".
				string button = line.Substring(line.IndexOf(' ') + 1).Trim();
				if (!Prime31.EtceteraAndroid.AnswerAlert(button)) Console.WriteLine("error: no alert with button " + button);
				break;
			default:
				Console.WriteLine("error: unknown command " + w[0]);
				break;
		}
		return true;
	}

	/// <summary>Splits on spaces; "double quotes" keep a name with spaces (e.g. "Main Camera") in one word.</summary>
	static string[] Words(string line)
	{
		var words = new List<string>();
		for (int i = 0; i < line.Length; i++)
		{
			if (line[i] == ' ') continue;
			int end;
			// A quote with no closing quote falls through and becomes part of a plain word. For
			// example, `get "Main Camera" Camera.enabled` gives the words get, Main Camera and
			// Camera.enabled.
			if (line[i] == '"' && (end = line.IndexOf('"', i + 1)) > 0) { words.Add(line.Substring(i + 1, end - i - 1)); i = end; continue; }
			end = line.IndexOf(' ', i);
			if (end < 0) end = line.Length;
			words.Add(line.Substring(i, end - i));
			i = end;
		}
		return words.ToArray();
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>The named GameObject, an active one first; "Parent/Child" names a child of the named object.</summary>
	public static GameObject Find(string name)
	{
		// The last slash splits the name, so "A/B/C" looks up "A/B" by recursion and then the
		// child "C". A leading slash (index 0) is treated as part of a plain name.
		int slash = name.LastIndexOf('/');
		if (slash > 0)
		{
			var child = Find(name.Substring(0, slash)).transform.Find(name.Substring(slash + 1));
			if (child == null) throw new ArgumentException("no object " + name);
			return child.gameObject;
		}
		GameObject found = null;
		foreach (var g in EngineHost.AllGameObjects())
			if (g.name == name && (found == null || (g.activeInHierarchy && !found.activeInHierarchy))) found = g;
		if (found == null) throw new ArgumentException("no object " + name);
		return found;
	}

	static object Comp(string objectName, string typeName)
	{
		var go = Find(objectName);
		if (typeName == "GameObject") return go;
		foreach (var c in go.GetComponents<Component>())
			for (var t = c.GetType(); t != null; t = t.BaseType)
				if (t.Name == typeName || t.FullName == typeName) return c;
		throw new ArgumentException("no component " + typeName + " on " + objectName);
	}

	static void Split(string spec, out string type, out string member)
	{
		// The last dot is used, so in "Batch.BatchPlugin.DeliverOffer" the type is
		// "Batch.BatchPlugin" and the member is "DeliverOffer".
		int dot = spec.LastIndexOf('.');
		if (dot <= 0) throw new ArgumentException("expected Component.member, got " + spec);
		type = spec.Substring(0, dot);
		member = spec.Substring(dot + 1);
	}

	static void Call(string objectName, string spec, string[] args)
	{
		Split(spec, out string type, out string name);
		var comp = Comp(objectName, type);
		var method = comp.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
		if (method == null) throw new ArgumentException("no public method " + name + " with " + args.Length + " argument(s) on " + type);
		var ps = method.GetParameters();
		var values = new object[args.Length];
		for (int i = 0; i < args.Length; i++) values[i] = Convert(args[i], ps[i].ParameterType);
		object result = method.Invoke(comp, values);
		// A method returning IEnumerator is run as a coroutine on the component instead of having
		// its result printed.
		if (result is IEnumerator routine)
		{
			if (comp is MonoBehaviour mb) mb.StartCoroutine(routine);
			else throw new ArgumentException(type + " cannot run a coroutine");
		}
		else if (method.ReturnType != typeof(void)) Console.WriteLine("-> " + Show(result));
	}

	static object Convert(string s, Type t)
	{
		if (t == typeof(string)) return s;
		// Only "1" or "true" in any case give true; any other text gives false.
		if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
		if (t.IsEnum) return Enum.Parse(t, s, true);
		if (t == typeof(float)) return F(s);
		// A Vector3 argument is written "x,y,z" without spaces, for example 1,0,2.5.
		if (t == typeof(Vector3)) { string[] xyz = s.Split(','); return new Vector3(F(xyz[0]), F(xyz[1]), F(xyz[2])); }
		if (t == typeof(GameObject)) return Find(s);
		if (typeof(Component).IsAssignableFrom(t)) return Find(s).GetComponent(t) ?? throw new ArgumentException("no " + t.Name + " on " + s);
		// Other types, such as int, go through ChangeType with invariant culture.
		return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	static void Get(string objectName, string spec)
	{
		Split(spec, out string type, out string name);
		var comp = Comp(objectName, type);
		// A public field is looked up before a property of the same name.
		var field = comp.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
		if (field != null) { Console.WriteLine(objectName + "." + spec + " = " + Show(field.GetValue(comp))); return; }
		var prop = comp.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
		if (prop == null) throw new ArgumentException("no public field or property " + name + " on " + type);
		Console.WriteLine(objectName + "." + spec + " = " + Show(prop.GetValue(comp)));
	}

	static string Show(object v)
	{
		if (v == null) return "null";
		// The Material case prints its colour, texture and offset. A destroyed Unity object fails
		// the truth test and prints "null".
		if (v is Material m && m) return m.name + " (color " + Show(m.color) + ", texture " + Show(m.mainTexture) + ", offset " + Show(m.GetTextureOffset("_MainTex")) + ")";
		if (v is UnityEngine.Object o) return o ? o.name : "null";
		// Strings are checked before IEnumerable, which they also implement, so they are not
		// printed character by character.
		if (v is string s) return s;
		if (v is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
		if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Show)) + "]";
		return v.ToString();
	}

	/// <summary>Active texts, then the active objects under the menu root.</summary>
	static void PrintScreen()
	{
		foreach (var g in EngineHost.AllGameObjects())
		{
			if (!g.activeInHierarchy) continue;
			var text = g.GetComponent<Text>();
			if (text != null && text.enabled && !string.IsNullOrWhiteSpace(text.text))
				Console.WriteLine("text " + g.name + ": " + text.text.Replace("\n", " "));
		}
		var root = EngineHost.AllGameObjects().FirstOrDefault(g => g.name == Scenes.MenuRoot);
		if (root == null || !root.activeInHierarchy) { Console.WriteLine("menu: (hidden)"); return; }
		var names = new List<string>();
		Walk(root.transform, "", names, 0);
		Console.WriteLine("menu: " + string.Join(" ", names));
	}

	static void Walk(Transform t, string prefix, List<string> names, int depth)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			var c = t.GetChild(i);
			if (!c.gameObject.activeSelf || c.GetComponent<Text>() != null) continue;
			names.Add(prefix + c.name);
			// The depth limit keeps the listing to two levels, children and grandchildren, as in
			// "MenuShop/MoneyPanel". Objects with a Text are skipped, and so are inactive objects
			// together with everything under them.
			if (depth < 1) Walk(c, prefix + c.name + "/", names, depth + 1);
		}
	}
}
