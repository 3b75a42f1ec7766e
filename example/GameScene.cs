// The host's part: the Game scene, built in an order in which each Start finds what it reads.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The Manager's player is a prefab held outside the scene, while its Win, GameOver and
	/// cutscene UI objects are live objects in the scene.
	/// </summary>
	static void Game()
	{
		Obj("PlayerSaveData").AddComponent<PlayerSaveData>();
		LevelEditor editor = Editor(true);
		Transform canvas = UI("Canvas").transform;
		Manager manager = Obj("Manager").AddComponent<Manager>();
		manager.player = Player();
		manager.win = UI("Win", canvas);
		manager.img = UI("Medal", manager.win.transform).AddComponent<Image>();
		manager.gameOver = UI("GameOver", canvas);
		Label("Text", manager.gameOver.transform, "Game over");
		manager.failure = Art("failure");
		manager.bronze = Art("bronze");
		manager.silver = Art("silver");
		manager.gold = Art("gold");
		manager.developer = Art("developer");
		manager.legend = Art("legend");
		manager.skin = new GUISkin();
		BarrellLogger logger = Obj("BarrellLogger").AddComponent<BarrellLogger>();
		// The Library order puts RegularBarrell at index 7 and ExplosiveBarrell at 8, so these
		// fields get the editor's own barrel prefabs, and reordering Library would hand the logger
		// other parts.
		logger.barrell = editor.objects[7].part;
		logger.barrellexplosive = editor.objects[8].part;
		// The large barrel is made like the library barrels, but it is not among the library
		// parts; only its collider is widened, to 2 by 2.
		logger.barrellarge = Barrel("LargeBarrell");
		logger.barrellarge.GetComponent<Collider2D>().size = new Vector2(2, 2);
		GameObject cam = Obj("Main Camera", null, typeof(Camera), typeof(CharacterCamera));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -25);
		Transform cutscene = Obj("Cutscene").transform;
		// The cutscene camera, its phrase area and, at the end, the Skip button all hang under the
		// Cutscene object rather than the canvas.
		Cutscene cut = Obj("Cutscene Camera", cutscene, typeof(Camera)).AddComponent<Cutscene>();
		cut.phraseArea = UI("PhraseArea", cutscene);
		cut.phraseText = Label("PhraseText", cut.phraseArea.transform, "");
		// There is one scene of three lines, with pos values 0, 1 and 2 in order.
		cut.scenes = new[] { new Scene { lines = new[] { Line("Hold on tight.", 0), Line("Click to jump, click in the air to hook.", 1), Line("Swing to the door!", 2) } } };
		cut.sceneObj = UI("SceneObj", canvas);
		UIButton("Exit", canvas, manager.ExitGame);
		UIButton("Skip", cutscene, cut.Skip);
	}

	static SpeechLine Line(string text, int pos) { return new SpeechLine { text = text, pos = pos }; }

	/// <summary>
	/// The player is built in the scene and then passed to Engine.Prefab, so the caller gets a
	/// template kept out of the running scene.
	/// </summary>
	static GameObject Player()
	{
		GameObject player = Obj("Player", null, typeof(Rigidbody2D), typeof(Collider2D), typeof(LineRenderer));
		player.tag = "Player";
		player.layer = 8;
		player.GetComponent<Collider2D>().size = new Vector2(0.8f, 0.8f);
		// The arm, hook and hand objects hang under Player/Animation/SlothAnim, and each one's
		// sprite is named after that object.
		Transform body = Obj("SlothAnim", Obj("Animation", player.transform, typeof(Animator)).transform).transform;
		foreach (string part in new[] { "LArm", "Hook", "Hand" }) Obj(part, body, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Art(part);
		CharacterControl control = player.AddComponent<CharacterControl>();
		control.grappleSpeed = 40;
		// Cling and Fire are built as root objects and turned into prefabs at once, so they are
		// templates rather than children of the player.
		control.cling = Engine.Prefab(Obj("Cling", null, typeof(SpriteRenderer)));
		control.fire = Engine.Prefab(Obj("Fire", null, typeof(AudioSource), typeof(RandomizeAudioPitch)));
		control.explosion = Pieces("Shards");
		control.tex = new Texture { name = "aim dot" };
		return Engine.Prefab(player);
	}
}
