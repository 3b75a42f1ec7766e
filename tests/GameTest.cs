using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

// Each test runs in a new working folder, where the levels and the player prefs live.
public abstract class GameTest : IDisposable
{
	readonly string home = Directory.GetCurrentDirectory();
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Directory.CreateDirectory(folder);
		Directory.SetCurrentDirectory(folder);
		Console.SetOut(log);
		Engine.quit = false;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.SetCurrentDirectory(home);
		Directory.Delete(folder, true);
	}

	protected string Log { get { return log.ToString(); } }

	protected static void Load(Action build)
	{
		string name = "Test" + SceneManager.activeScene + Guid.NewGuid().ToString("N");
		SceneManager.AddScene(name, build);
		Engine.LoadLevel(name);
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}
}
