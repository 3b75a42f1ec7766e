// The host's part: builds each scene as its scene file would, with the scripts of src/, their
// inspector values and their prefabs. Art is a blank placeholder: a named Sprite, an empty clip.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
	// A mobile build: levels come from the working folder's _*.txt files as text assets.
	public static bool mobile;

	/// <summary>
	/// Engine.LoadLevel finds a scene by one of these names, or by its place in SceneManager.scenes
	/// when it is given a number.
	/// </summary>
	public static void Register()
	{
		SceneManager.AddScene("Splash", Splash);
		SceneManager.AddScene("MainMenu", MainMenu);
		SceneManager.AddScene("LevelSelect", LevelSelect);
		SceneManager.AddScene("LevelEditor", LevelEditorScene);
		SceneManager.AddScene("Game", Game);
	}

	/// <summary>
	/// The GameObject constructor adds the listed component types; the parent is set afterwards,
	/// and a null parent leaves the object at the root.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, params Type[] types)
	{
		GameObject g = new GameObject(name, types);
		g.transform.parent = parent;
		return g;
	}
	/// <summary>
	/// The RectTransform marks a UI object, and Program.Show gives such objects no screen position.
	/// </summary>
	static GameObject UI(string name, Transform parent = null) { return Obj(name, parent, typeof(RectTransform)); }
	static Sprite Art(string name) { return new Sprite { name = name }; }
	static Text Label(string name, Transform parent, string text)
	{
		Text t = UI(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}
	/// <summary>
	/// A null click leaves the button without a listener, as for the inner Button of the
	/// LevelButton prefab.
	/// </summary>
	static Button UIButton(string name, Transform parent, UnityAction click)
	{
		Button b = UI(name, parent).AddComponent<Button>();
		if (click != null) b.onClick.AddListener(click);
		return b;
	}
	/// <summary>
	/// Outside a mobile build there are no level assets. In one, each _*.txt file in the working
	/// folder becomes a TextAsset named after the file without its folder or extension, so ./_3.txt
	/// gives _3, in the order OrderBy gives the paths.
	/// </summary>
	static TextAsset[] Levels()
	{
		return !mobile ? new TextAsset[0] : Directory.GetFiles(".", "_*.txt").OrderBy(f => f)
			.Select(f => new TextAsset(File.ReadAllText(f)) { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
	}

	static void Splash()
	{
		Splash splash = Obj("Splash").AddComponent<Splash>();
		splash.shock = UI("Shock").AddComponent<Image>();
		splash.shock.sprite = Art("logo");
		splash.shockText = Label("ShockText", null, "presents");
	}

	static void MainMenu()
	{
		MainMenuManager menu = Obj("MainMenuManager").AddComponent<MainMenuManager>();
		Transform canvas = UI("Canvas").transform;
		MenuButton("Play", canvas, menu.OpenLevelGame);
		MenuButton("Level Editor", canvas, menu.OpenLevelEditor);
		MenuButton("Quit", canvas, menu.Quit);
		TexturePlayback movie = Obj("Background", null, typeof(Renderer)).AddComponent<TexturePlayback>();
		movie.width = movie.height = 2;
		movie.PlayLoop = movie.PlayAtStart = true;
		// The movie file is looked up next to this assembly, not in the working folder.
		movie.myMovie = Path.Combine(Path.GetDirectoryName(typeof(Scenes).Assembly.Location), "Menu.raw");
	}

	/// <summary>
	/// Each menu button's label text equals its name, so the host's click command finds it by
	/// either one; the Named image also gets a sprite of that name.
	/// </summary>
	static void MenuButton(string name, Transform canvas, UnityAction click)
	{
		Button button = UIButton(name, canvas, click);
		MouseOverText over = button.gameObject.AddComponent<MouseOverText>();
		// The cast holds because Label builds its object through UI, which gives it a
		// RectTransform.
		over.text = (RectTransform)Label("Label", button.transform, name).transform;
		over.named = UI("Named", button.transform);
		over.named.AddComponent<Image>().sprite = Art(name);
	}

	static void LevelSelect()
	{
		Obj("PlayerSaveData").AddComponent<PlayerSaveData>();
		Transform canvas = UI("Canvas").transform;
		ScrollObj content = UI("Content", canvas).AddComponent<ScrollObj>();
		content.scroll = UI("Scrollbar", canvas).AddComponent<Scrollbar>();
		content.scroll.value = 1;
		content.dist = 400;
		LevelManager levels = UI("LevelManager", canvas).AddComponent<LevelManager>();
		levels.scroll = content.transform;
		levels.isMobile = mobile;
		// XMLFiles is empty unless the build is mobile, and no local levels are given either way.
		levels.XMLFiles = Levels();
		levels.levelsLocal = new Level[0];
		GameObject button = UI("LevelButton");
		Label("Number", button.transform, "");
		Label("LevelName", UIButton("Button", button.transform, null).transform, "");
		UI("Locked", button.transform).AddComponent<Image>().sprite = Art("lock");
		// The LevelButton template becomes a prefab kept out of the scene: a Number label, an
		// inner Button with a LevelName label, and a Locked image.
		levels.button = Engine.Prefab(button);
		UIButton("Previous", canvas, levels.PreviousLevel);
		UIButton("Next", canvas, levels.NextLevel);
		UIButton("Play", canvas, levels.Play);
		// Back goes through LevelManager.OpenLevel with the MainMenu name registered above.
		UIButton("Back", canvas, () => levels.OpenLevel("MainMenu"));
	}

	static void LevelEditorScene()
	{
		// The editor camera carries both Cursor and CameraMovement and sits at z -10, nearer than
		// the Game camera at -25.
		GameObject cam = Obj("Main Camera", null, typeof(Camera), typeof(Cursor));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		CameraMovement move = cam.AddComponent<CameraMovement>();
		move.panSpeed = 60;
		move.zoomSpeed = 10;
		// This is a separate, bare object named Cursor, apart from the Cursor component on the
		// camera.
		Obj("Cursor");
		// Opening a mobile level raises the progress, as playing it does.
		Obj("PlayerSaveData").AddComponent<PlayerSaveData>();
		Editor(false);
	}

	/// <summary>
	/// Each call builds a fresh Library, so the Game and LevelEditor scenes each get their own part
	/// prefabs.
	/// </summary>
	static LevelEditor Editor(bool player)
	{
		LevelEditor editor = Obj("LevelEditor").AddComponent<LevelEditor>();
		editor.player = player;
		editor.buildForMobileStatic = mobile;
		editor.XMLfiles = Levels();
		editor.objects = Library();
		return editor;
	}

	// The library of parts; the tags order it in the editor, and a part's place here is its type in a level.
	static LibraryObject[] Library()
	{
		GameObject spikes = NewPart("Spikes", false, true, typeof(Instakill), typeof(SimplzTurn));
		spikes.GetComponent<SimplzTurn>().spin = new Vector3(0, 0, 30);
		GameObject spawn = NewPart("Spawn", false, true);
		spawn.tag = "Respawn";
		Checkpoint checkpoint = NewPart("Checkpoint", false, true, typeof(Checkpoint)).GetComponent<Checkpoint>();
		checkpoint.on = Art("flag on");
		// The flag starts on its off sprite, which is the same Sprite object as checkpoint.off.
		checkpoint.GetComponent<SpriteRenderer>().sprite = checkpoint.off = Art("flag off");
		GameObject wind = NewPart("Wind", false, true, typeof(AreaEffector2D), typeof(ForceApplicator));
		wind.GetComponent<Collider2D>().size = new Vector2(3, 3);
		wind.GetComponent<AreaEffector2D>().forceMagnitude = 30;
		wind.GetComponent<ForceApplicator>().inheritDir = true;
		GameObject explosive = Barrel("ExplosiveBarrell", typeof(ExplosiveBarrell));
		explosive.GetComponent<ExplosiveBarrell>().replace = Pieces("Explosion", typeof(AudioSource), typeof(RandomizeAudioPitch), typeof(Detach));
		// This order fixes each part's type number: 0 Block, 1 Metal, 2 Spikes, 3 Spawn, 4 Exit, 5
		// Checkpoint, 6 Wind, 7 RegularBarrell and 8 ExplosiveBarrell. GameScene reads 7 and 8 by
		// index.
		GameObject[] parts = { NewPart("Block", true, false, typeof(SortRandomize)), NewPart("Metal", false, false), spikes, spawn,
			NewPart("Exit", false, true, typeof(ExitDoor)), checkpoint.gameObject, wind, Barrel("RegularBarrell"), explosive };
		string[] tags = { "Ground 1", "Ground 2", "Hazard", "Level 1", "Level 2", "Level 3", "Wind", "Barrel 1", "Barrel 2" };
		// Parts and tags are paired by index, so both arrays must keep the same length (nine each)
		// and stay in step; for example, index 7 gets the tag Barrel 1.
		return parts.Select((part, i) => new LibraryObject { part = part, tag = tags[i] }).ToArray();
	}

	static GameObject NewPart(string name, bool grippable, bool trigger, params Type[] types)
	{
		// SpriteRenderer and Collider2D come before the extra types, so every part has both, and
		// each part's sprite is named after the part.
		GameObject g = Obj(name, null, new[] { typeof(SpriteRenderer), typeof(Collider2D) }.Concat(types).ToArray());
		g.GetComponent<SpriteRenderer>().sprite = Art(name);
		g.GetComponent<Collider2D>().isTrigger = trigger;
		// Triggers are on the Ignore Raycast layer, so the hook's casts (mask 1) pass through them.
		g.layer = trigger ? 2 : 0;
		// Part is added after the extra types, with a new empty LevelPart and the grippable flag.
		Part part = g.AddComponent<Part>();
		part.part = new LevelPart();
		part.grippable = grippable;
		return Engine.Prefab(g);
	}

	static GameObject Barrel(string name, params Type[] types)
	{
		// Barrels are grippable and not triggers, so they stay on layer 0; each gets a Rigidbody2D
		// ahead of any extra types, and all share the Barrell tag.
		GameObject g = NewPart(name, true, false, new[] { typeof(Rigidbody2D) }.Concat(types).ToArray());
		g.tag = "Barrell";
		return g;
	}

	// An effect whose pieces fly apart and fall.
	static GameObject Pieces(string name, params Type[] types)
	{
		GameObject g = Obj(name, null, types);
		// There are four pieces, each with an ExplosionArm at speed 4, under a root carrying the
		// given types, and the whole is made a prefab.
		for (int i = 0; i < 4; i++) Obj("Piece", g.transform, typeof(SpriteRenderer)).AddComponent<ExplosionArm>().speed = 4;
		return Engine.Prefab(g);
	}
}
