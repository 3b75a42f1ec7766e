/*
 * Round-trips save data through the Utilities XML helpers, through LevelEditor's level XML and
 * through PlayerSaveData across two scene loads. All files land in the test's own temporary
 * folder.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
	[Fact]
	public void SaveObjLoadsBackByName()
	{
		// The folder is new, so the file cannot exist before the save.
		Assert.False(Utilities.FileExists("note.xml"));
		Utilities.SaveObj("note.xml", "hello");
		Assert.True(Utilities.FileExists("note.xml"));
		Assert.Equal("hello", Utilities.LoadObj("note.xml"));
		Utilities.SaveObj("user.xml", new UserSave { name = "Ann" });
		// The name field is written as an element named name.
		Assert.Contains("<name>Ann</name>", File.ReadAllText("user.xml"));
	}

	[Fact]
	public void UserSaveRoundTripsThroughXml()
	{
		Utilities.SaveXMLUserSave("user.xml", new UserSave { name = "Ann", maxUnlockedLevel = 4, playerMedals = new[] { Medals.gold } });
		UserSave read = Utilities.LoadXMLUserSave(File.ReadAllText("user.xml"));
		Assert.Equal("Ann", read.name);
		Assert.Equal(4, read.maxUnlockedLevel);
		Assert.Equal(new[] { Medals.gold }, read.playerMedals);
	}

	[Fact]
	public void UnlockedLevelOutlivesTheScene()
	{
		PlayerSaveData data = null;
		Load(() => data = new GameObject("Save").AddComponent<PlayerSaveData>());
		// One frame is stepped after each load before the component is used.
		Frames(1);
		data.save.maxUnlockedLevel = 3;
		data.Save();
		// A second scene with a new component must read back the 3 saved from the first.
		Load(() => data = new GameObject("Save").AddComponent<PlayerSaveData>());
		Frames(1);
		Assert.Equal(3, data.save.maxUnlockedLevel);
	}

	[Fact]
	public void LevelXmlReadsBack()
	{
		SlothSave1 level = new SlothSave1 { gravity = 12, bronzeMedalTime = 30, legendMedalTime = 5, parts = new List<LevelPart> { new LevelPart { type = 2, posX = 1.5f, posY = -2, zRot = 90 } } };
		// SaveXML is called on an instance, so it needs an editor component on a GameObject, while
		// LoadXML is static.
		new GameObject("Editor").AddComponent<LevelEditor>().SaveXML("_001 Test.txt", level);
		SlothSave1 read = LevelEditor.LoadXML(File.ReadAllText("_001 Test.txt"));
		Assert.Equal(12, read.gravity);
		Assert.Equal(30, read.bronzeMedalTime);
		Assert.Equal(5, read.legendMedalTime);
		LevelPart part = Assert.Single(read.parts);
		// The int type widens to float, so all four values compare in one float array.
		Assert.Equal(new[] { 2, 1.5f, -2, 90 }, new[] { part.type, part.posX, part.posY, part.zRot });
	}
}
