/*
 * Drives the level editor scene through the GameTest helpers and checks what it leaves behind.
 * Each test starts from the constructor's state, with the editor loaded and Block chosen. It then
 * feeds steps to Run as strings and reads back the cursor, the placed parts, the camera, the saved
 * files and the log. The save tests write .sloth1 files to the working directory and load the
 * editor again to open them.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class EditorTests : GameTest
{
	public EditorTests()
	{
		Engine.LoadLevel("LevelEditor");
		// Every test below relies on Block already being chosen here.
		Run("", "click Block");
	}

	[Fact]
	public void ChosenPartFollowsTheMouseAndIsPlacedOnTheGrid()
	{
		Run("key Space", "mouse 700 400");
		Transform tile = Find("Cursor").transform.Cast<Transform>().Single();
		Assert.Equal("Block(Clone)", tile.name);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0), tile.position);
		Run("press 0", "mouse 800 400");
		Part placed = Assert.Single(Placed());
		Assert.Equal(new[] { 0.5f, 0.5f }, new[] { placed.part.posX, placed.part.posY });
		// Moving the mouse 100 pixels right, from 700 to 800, moves the cursor's tile from x 0.5
		// to 2.5, so one grid unit here spans 50 pixels.
		Assert.Equal(new Vector3(2.5f, 0.5f, 0), Find("Cursor").transform.Cast<Transform>().Single().position);
	}

	[Fact]
	public void PartTurnsIsRemovedAndTheCameraMoves()
	{
		Run("mouse 700 400", "key R; axis Mouse ScrollWheel 0.1", "key LeftAlt; key R", "press 0");
		// R alone, then R with the scroll wheel and then with LeftAlt, must add up to 105 degrees,
		// checked to 3 decimal places.
		Assert.Equal(105, Assert.Single(Placed()).part.zRot, 3);
		Run("press 1");
		Assert.Empty(Placed());
		Transform cam = Camera.main.transform;
		Run("press 2; axis Mouse X 10", "axis Mouse ScrollWheel 0.5");
		Assert.Equal(new Vector3(-10, 0, -5), cam.position);
	}

	[Fact]
	public void LevelSavesWithItsTimesAndOpensAgain()
	{
		Run("key Space", "mouse 700 400", "press 0", "mouse 800 400", "press 0", "type 1 _001 First", "type 2 30; type 7 9.8", "click Save");
		Assert.True(File.Exists("_001 First.sloth1"));
		Engine.LoadLevel("LevelEditor");
		Run("", "click Open", "");
		Assert.Equal(new[] { 0.5f, 2.5f }, Placed().Select(p => p.transform.position.x).OrderBy(x => x));
		LevelEditor editor = Object.FindObjectOfType<LevelEditor>();
		Assert.Equal(30, editor.save.bronzeMedalTime);
		Assert.Equal(9.8f, editor.save.gravity);
		// Gravity typed as 9.8 is kept positive in the save but points down once it reaches
		// Physics2D.
		Assert.Equal(-9.8f, Physics2D.gravity.y);
	}

	[Fact]
	public void LevelWithAShortNameOpensPlaysAndIsListed()
	{
		Run("click Spawn", "mouse 700 400", "press 0", "type 1 _ab", "click Save");
		Engine.LoadLevel("LevelEditor");
		Run("", "click Open", "");
		Assert.Equal("Spawn(Clone)", Assert.Single(Placed()).name);
		Run("click >", "key Space", "wait 0.1");
		Assert.NotNull(GameObject.FindWithTag("Player"));
		Engine.LoadLevel("LevelSelect");
		Run("");
		// The list must hold exactly one entry, and no exception text may have reached the log
		// during the whole run.
		Assert.Single(Find("Content").transform.Cast<Transform>());
		Assert.DoesNotContain("Exception", Log);
	}

	// Any type but a level's; it notes when a file builds it.
	[System.Serializable]
	public class Other : ISerializable
	{
		public static bool made;
		public Other() { }
		/// <summary>
		/// Deserialization calls this constructor, so made turns true only if a file's object is
		/// really built.
		/// </summary>
		protected Other(SerializationInfo info, StreamingContext context) { made = true; }
		public void GetObjectData(SerializationInfo info, StreamingContext context) { }
	}

	[Fact]
	public void FileOfAnotherTypeIsRefusedUnbuiltAndClosed()
	{
		// Writes an Other in the level's file extension, so Open finds it among the levels.
		using (FileStream file = File.Create("_001 Other.sloth1")) new BinaryFormatter().Serialize(file, new Other());
		Engine.LoadLevel("LevelEditor");
		Run("", "click Open", "");
		Assert.Contains("SerializationException", Log);
		Assert.False(Other.made);
		// Opening with FileShare.None succeeds only if no handle to the file is still open, which
		// shows that the editor closed it.
		File.Open("_001 Other.sloth1", FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
	}
}
