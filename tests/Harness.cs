// The tests' harness: a fresh engine, a fresh save file and the console captured for each test, scenes built the
// way the start builds them.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameTest()
	{
		Console.SetOut(output);
		EngineHost.Reset();
		PlayerPrefs.FilePath = prefs;
		EngineHost.SceneBuilder = Scenes.Build;
		AudioSource.Played.Clear();
		while (Prime31.EtceteraAndroid.AlertButtons != null) Prime31.EtceteraAndroid.AnswerAlert(Prime31.EtceteraAndroid.AlertButtons[0]);
		UnityEngine.Random.InitState(7);
	}

	public void Dispose()
	{
		EngineHost.Reset();
		Console.SetOut(console);
		File.Delete(prefs);
	}

	/// <summary>Everything the game printed so far.</summary>
	protected string Log => output.ToString();

	protected static void Load(int scene) => EngineHost.LoadScene(scene);

	protected static void Wait(float seconds) => EngineHost.Run(seconds);

	/// <summary>A typed line of the start, as a user would give it.</summary>
	protected static void Command(string line) => Program.Run(line);

	protected static GameObject Obj(string name) => EngineHost.AllGameObjects().First(g => g.name == name);

	protected static bool Shown(string name) => Obj(name).activeSelf;

	protected static string Text(string name) => Obj(name).GetComponent<UnityEngine.UI.Text>().text;

	/// <summary>A value in the save, as the game reads it.</summary>
	protected static int Save(string key) => CryptoPlayerPrefs.GetInt(key);

	/// <summary>How often the game printed `text` so far.</summary>
	protected int Count(string text) => Regex.Matches(Log, Regex.Escape(text)).Count;

	protected void NoErrors() => Assert.DoesNotContain("Error:", Log);

	/// <summary>Crashes into a tree every 1.5 s until the run is over (five times at most).</summary>
	protected static void CrashUntilOver(GameManager gm)
	{
		for (int i = 0; i < 5 && !gm.GameOverTrue; i++)
		{
			Command("call GameManager GameManager.GameOver Tree");
			Wait(1.5f);
		}
	}

	/// <summary>The first component of type T in the scene, on an active or inactive object.</summary>
	protected static T Find<T>() where T : Component =>
		EngineHost.AllGameObjects().Select(g => g.GetComponent<T>()).First(c => c != null);
}
