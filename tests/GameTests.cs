/*
 * Plays the Game scene through scripted input. A test writes a level, and Play stores its name
 * under "DebugLevel" and loads "Game". The test then sends mouse, press, key, touch, click and
 * wait commands. It asserts on placed objects, physics state, the camera, the UI and the captured
 * log. Click turns a world target into a pointer position on screen, so levels can be laid out in
 * world units.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// A part's type is its place in the example's library.
public class GameTests : GameTest
{
	/// <summary>
	/// Level and At write these numbers as each part's type.
	/// </summary>
	const int Block = 0, Metal = 1, Spikes = 2, Spawn = 3, Exit = 4, Checkpoint = 5, Wind = 6, RegularBarrell = 7, ExplosiveBarrell = 8;

	/// <summary>
	/// The default name matches the level most tests write. The pointer is placed and half a second
	/// passes before the test acts.
	/// </summary>
	static void Play(string level = "_001 Test")
	{
		PlayerPrefs.SetString("DebugLevel", level);
		Engine.LoadLevel("Game");
		Run("mouse 640 360", "wait 0.5");
	}

	/// <summary>
	/// Returns null once no object carries the Player tag, as after the spikes kill.
	/// </summary>
	static GameObject Player { get { return GameObject.FindWithTag("Player"); } }

	// Clicks with the pointer far along the line from the player through a world point, as the
	// main camera shows it now, so that the camera's lead toward the pointer hardly turns the aim.
	static string Click(float x, float y)
	{
		Vector3 from = Player.transform.position;
		// Example: with the player at (0,0) and a target of (5,0), the direction is (1,0), so the
		// point shown on screen is (12,0). A target of (0,6) gives (0,12).
		Vector3 p = Camera.main.WorldToScreenPoint(from + (new Vector3(x, y, 0) - from).normalized * 12);
		return "mouse " + p.x + " " + p.y + "; press 0";
	}

	[Fact]
	public void EditorsLevelLoadsAndTheTimerStartsAtTheFirstClick()
	{
		Engine.LoadLevel("LevelEditor");
		// Builds a level in the editor and saves it under "_001 Test", which Play then opens.
		Run("", "key Space", "click Spawn", "mouse 700 400", "press 0", "click Metal", "mouse 700 300", "press 0", "type 1 _001 Test", "type 7 10", "click Save");
		Play();
		Assert.Equal(new[] { "Metal(Clone)", "Spawn(Clone)" }, Placed().Select(p => p.name).OrderBy(n => n));
		Assert.Equal(-10, Physics2D.gravity.y);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0), Player.transform.position);
		Run("wait 1");
		// Without a click the timer stays at 0. After the first click it counts about one second
		// per second of waiting.
		Assert.Equal(0, Manager.seconds);
		Run(Click(5, 5), "wait 1");
		Assert.InRange(Manager.seconds, 0.95f, 1.05f);
	}

	[Fact]
	public void HookHoldsToAGrippablePartPullsAndLetsGo()
	{
		Level("_001 Test", 10, At(Spawn, 0, 0), At(Block, 0, 6));
		Play();
		// The first click jumps. A click made 0.1 seconds later, while the player is in the air,
		// hooks the block above.
		Run(Click(5, 0));
		Run("wait 0.1");
		Run(Click(0, 6));
		Run("wait 0.5");
		// The hook sits at 5.5, half a unit below the block's centre at y 6, checked to three
		// decimal places.
		Assert.Equal(5.5f, GameObject.Find("Cling(Clone)").transform.position.y, 3);
		LineRenderer rope = Player.GetComponent<LineRenderer>();
		Assert.Equal(5.5f, rope.positions[1].y, 3);
		float held = Vector3.Distance(Player.transform.position, rope.positions[1]);
		Run("wait 0.5");
		// Holding on pulls the player more than half a unit closer within half a second.
		Assert.True(Vector3.Distance(Player.transform.position, rope.positions[1]) < held - 0.5f);
		// A second press lets go. The rope's end returns to zero and the body is no longer
		// kinematic.
		Run("press 0", "wait 0.5");
		Assert.Equal(Vector3.zero, rope.positions[1]);
		Assert.False(Player.GetComponent<Rigidbody2D>().isKinematic);
	}

	[Fact]
	public void HookLetsGoWhenItsAnchorIsGone()
	{
		Level("_001 Test", 10, At(Spawn, 0, 0), At(Block, 0, 6));
		Play();
		Run(Click(5, 0));
		Run("wait 0.1");
		Run(Click(0, 6));
		Run("wait 0.3");
		// The anchor is removed mid-hold; the rope must drop and no exception may reach the log.
		Object.Destroy(Find("Block(Clone)"));
		Run("wait 0.1");
		Assert.Equal(Vector3.zero, Player.GetComponent<LineRenderer>().positions[1]);
		Assert.DoesNotContain("Exception", Log);
	}

	[Fact]
	public void PlayerSticksToABlockButNotToMetal()
	{
		Level("_001 Test", 10, At(Spawn, 0, 0), At(Block, 3, -2), At(Metal, -3, -2));
		Play();
		Run(Click(3, -2), "wait 1");
		Assert.True(Player.GetComponent<Rigidbody2D>().isKinematic);
		// Reloads the same level, so the second jump starts from the spawn again.
		Play();
		Run(Click(-3, -2), "wait 1");
		Assert.False(Player.GetComponent<Rigidbody2D>().isKinematic);
	}

	[Fact]
	public void CameraFollowsThePlayerAndLeadsTowardTheMouse()
	{
		Level("_001 Test", 10, At(Spawn, 3, 1));
		Play();
		Run("mouse 840 400", "wait 1");
		// The spawn is at (3,1). The camera ends two units to the right and 0.4 units up, toward
		// the pointer, at depth -25.
		Assert.True(Vector3.Distance(new Vector3(5, 1.4f, -25), Camera.main.transform.position) < 0.05f);
		// The two touches move from 200 pixels apart to 150 apart. The last frame repeats the same
		// positions.
		Run("touch 540 360 740 360", "touch 565 360 715 360", "touch 565 360 715 360");
		Assert.Equal(55, Camera.main.fieldOfView, 3);
	}

	[Fact]
	public void SpikesKillAndAKeyRespawnsAtTheCheckpointWithTheBarrelsBack()
	{
		Level("_001 Test", 10, At(Spawn, 0, 0), At(Checkpoint, 2, 0), At(Spikes, 5, 0), At(RegularBarrell, -2, 2), At(Block, -2, -1));
		Play();
		// The jump passes the checkpoint at x 2 and lands on the spikes at x 5.
		Run(Click(10, 0), "wait 1");
		Assert.Null(Player);
		Assert.NotNull(Find("GameOver"));
		ExplosionArm piece = Find("Shards(Clone)").GetComponentInChildren<ExplosionArm>();
		Vector3 start = piece.transform.position;
		Run("wait 1");
		// Subtracting one second of the shard's own velocity, turned by its rotation, leaves the
		// fall, which must be more than one unit down.
		Assert.True((piece.transform.position - start - piece.transform.rotation * piece.velocity).y < -1);
		// The barrel has dropped from y 2 onto the block at y -1.
		Assert.True(Find("RegularBarrell(Clone)").transform.position.y < 1);
		// Space brings back exactly one barrel, at its level position of (-2,2).
		Run("key Space");
		GameObject barrel = Assert.Single(GameObject.FindGameObjectsWithTag("Barrell"));
		Assert.Equal("RegularBarrell(Clone)", barrel.name);
		Assert.Equal(new Vector3(-2, 2, 0), barrel.transform.position);
		Run("wait 0.1");
		// The respawn is at the checkpoint (2,0), not at the spawn.
		Assert.Equal(new Vector3(2, 0, 0), Player.transform.position);
		Assert.Null(Find("GameOver"));
	}

	[Fact]
	public void ExplosiveBarrellSetOffBySpikesPushesBodiesAndSetsOffItsNeighbour()
	{
		// The spawn is far from the blast. The explosive barrel on the spikes goes off first, and
		// the one at x 2.5 is its neighbour. The regular barrels at -2 and 6 must end up beyond
		// 2.5 on either side.
		Level("_001 Test", 10, At(Spawn, -30, 10), At(Spikes, 0, -2.5f), At(ExplosiveBarrell, 0, -1.4f),
			At(Block, 2.5f, -2.5f), At(ExplosiveBarrell, 2.5f, -1.5f), At(Block, -2, -2.5f), At(RegularBarrell, -2, -1.5f), At(Block, 6, -2.5f), At(RegularBarrell, 6, -1.5f));
		Play();
		Assert.Null(Find("ExplosiveBarrell(Clone)"));
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Barrell").Count());
		Assert.True(GameObject.FindGameObjectsWithTag("Barrell").All(b => Mathf.Abs(b.transform.position.x) > 2.5f));
		// Unity logs "has no receiver" when a SendMessage call finds no method, so this checks
		// that every message sent in the blasts was received.
		Assert.DoesNotContain("has no receiver", Log);
	}

	[Fact]
	public void WindPushesThePlayerAlongItsTurnedDirection()
	{
		// The wind sits above the spawn and is turned 270 degrees about z; a jump up into it must
		// push the player toward +x.
		Level("_001 Test", 10, At(Spawn, 0, 0), At(Wind, 0, 3, 270));
		Play();
		Run(Click(0, 10), "wait 1");
		Assert.True(Player.transform.position.x > 1);
	}

	[Fact]
	public void ExitShowsTheMedalThatTheTimeEarnedAndAKeyOpensTheNextLevel()
	{
		Level("_001 Test", 10, At(Spawn, 0, 0), At(Block, 0, -2), At(Exit, 3, -1));
		Level("_002 Next", 10, At(Spawn, 0, 0));
		Play();
		// The exit is reached in about half a second, under the legend time of 5.
		Run(Click(3, -1), "wait 0.5");
		Assert.Equal("legend", Find("Medal").GetComponent<UnityEngine.UI.Image>().sprite.name);
		Run("key Return", "wait 0.1");
		Assert.Null(Find("Win"));
		// Six seconds of waiting put the second finish between 5 and 10 seconds, which earns
		// developer.
		Run(Click(0, -5), "wait 6");
		Run(Click(3, -1.1f), "wait 0.5");
		Assert.Equal("developer", Find("Medal").GetComponent<UnityEngine.UI.Image>().sprite.name);
		// Space stores the next level's name and loads Game again.
		Run("key Space");
		Assert.Equal("_002 Next", PlayerPrefs.GetString("DebugLevel"));
		Assert.Equal("Game", Scene);
	}

	[Fact]
	public void CutsceneLinesAdvanceWithKeysAndMoveItsCamera()
	{
		Level("_001 Test", 10, At(Spawn, 0, 0));
		Play();
		// The level's objects are absent while the cutscene plays.
		Assert.Null(Find("SceneObj"));
		Run("key Space", "wait 1");
		Assert.Equal("Click to jump, click in the air to hook.", Find("PhraseText").GetComponent<UnityEngine.UI.Text>().text);
		Assert.True(Vector3.Distance(new Vector3(-13, -17, 0), Find("Cutscene Camera").transform.localPosition) < 0.2f);
		// Two more keys and one empty frame reach the end of the lines.
		Run("key Space", "key Space", "");
		Assert.Null(Find("Cutscene"));
		Assert.NotNull(Find("SceneObj"));
		Play();
		Run("click Skip");
		Assert.Null(Find("Cutscene"));
		Assert.NotNull(Find("SceneObj"));
		// For this level, one key and one frame close the cutscene.
		Level("_002 Test", 10, At(Spawn, 0, 0));
		PlayerPrefs.SetString("DebugLevel", "_002 Test");
		Engine.LoadLevel("Game");
		Run("key Space", "");
		Assert.Null(Find("Cutscene"));
		Assert.NotNull(Find("SceneObj"));
		Assert.DoesNotContain("Exception", Log);
	}

	[Fact]
	public void MobileLevelLoadsFromXmlAndRaisesTheProgress()
	{
		// In mobile mode the editor saves "_003 Third.txt" rather than a binary file, and Play
		// reads it back.
		Scenes.mobile = true;
		Engine.LoadLevel("LevelEditor");
		Run("", "click Spawn", "mouse 700 400", "press 0", "type 1 _003 Third", "click Save");
		Assert.True(System.IO.File.Exists("_003 Third.txt"));
		Play("_003 Third");
		Assert.Equal("Spawn(Clone)", Assert.Single(Placed()).name);
		// Playing level three leaves MaxSave at 2.
		Assert.Equal(2, PlayerPrefs.GetInt("MaxSave"));
		Engine.LoadLevel("LevelEditor");
		Run("", "click Open", "");
		Assert.Equal("Spawn(Clone)", Assert.Single(Placed()).name);
	}

	[Fact]
	public void EscapeAndExitGoToTheLevelSelect()
	{
		Level("_001 Test", 10, At(Spawn, 0, 0));
		Play();
		Run("key Escape");
		Assert.Equal("LevelSelect", Scene);
		Play();
		Run("click Exit");
		Assert.Equal("LevelSelect", Scene);
	}
}
