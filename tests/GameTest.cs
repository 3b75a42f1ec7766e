/*
 * Gives each xUnit test its own temporary working folder and captured console output, and puts
 * both back when the test ends. The constructor switches into the new folder, redirects
 * Console.Out to a buffer and resets shared static flags. Dispose restores the old folder and
 * output and then deletes the temporary one. The helpers drive the game: Run passes command lines
 * to Program.Run, Level writes binary level files into the folder, Load registers and opens a
 * scene built by a callback, and Frames steps the engine. Tests check results through Log, Scene
 * and Placed.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;

// Each test runs in a new working folder, where the levels and the player prefs live.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Read before the constructor changes directory, so Dispose can step back out before the
	/// folder is deleted.
	/// </summary>
	readonly string home = Directory.GetCurrentDirectory();
	/// <summary>
	/// The "N" format gives a 32-digit Guid with no dashes, so every test instance gets a folder
	/// name of its own.
	/// </summary>
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter log = new StringWriter();
	/// <summary>
	/// Field initialisers run before the constructor body, so this holds the real output from
	/// before the redirect.
	/// </summary>
	readonly TextWriter console = Console.Out;

	/// <summary>
	/// A static constructor runs once, before the first instance, so registration is not repeated
	/// for every test.
	/// </summary>
	static GameTest() { Scenes.Register(); }

	protected GameTest()
	{
		// These statics outlive a test; tests that set mobile or quit would otherwise affect the
		// tests after them.
		Scenes.mobile = false;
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
	protected static string Scene { get { return SceneManager.activeScene; } }

	// Lines of the example's commands, one frame each.
	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) Program.Run(line);
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	/// <summary>
	/// Keeps only root objects, so parts parented under another object are not counted.
	/// </summary>
	protected static Part[] Placed() { return ((Part[])UnityEngine.Object.FindObjectsOfType(typeof(Part))).Where(p => p.transform.parent == null).ToArray(); }

	// A level file as the editor saves it; a part's type is its place in the example's library.
	protected static void Level(string name, float gravity, params LevelPart[] parts)
	{
		// The Exit medal test relies on these thresholds, with legend at 5 seconds and developer
		// at 10.
		SlothSave1 save = new SlothSave1 { gravity = gravity, parts = parts.ToList(), bronzeMedalTime = 60, silverMedalTime = 30, goldMedalTime = 20, developerMedalTime = 10, legendMedalTime = 5 };
		using (FileStream file = File.Create(name + ".sloth1")) new BinaryFormatter().Serialize(file, save);
	}
	protected static LevelPart At(int type, float x, float y, float zRot = 0) { return new LevelPart { type = type, posX = x, posY = y, zRot = zRot }; }

	protected static void Load(Action build)
	{
		// The active scene's name plus a fresh Guid gives each call a new scene name, so a test
		// can call Load twice without a clash.
		string name = "Test" + SceneManager.activeScene + Guid.NewGuid().ToString("N");
		SceneManager.AddScene(name, build);
		Engine.LoadLevel(name);
	}

	protected static void Frames(int count)
	{
		// Each pass steps one frame; a count of zero steps none.
		for (int i = 0; i < count; i++) Engine.Frame();
	}
}
