/*
 * Each test starts with three empty level files, progress "MaxSave" at 1, and LevelSelect loaded
 * with one frame run so that its list is built. The tests check the list and its locks, scrolling,
 * picking a level and going back to the menu.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : GameTest
{
	public LevelSelectTests()
	{
		Level("_001 First", 10);
		Level("_002 Second", 10);
		Level("_003 Third", 10);
		// With progress at 1, only "Third" must show a Locked child.
		PlayerPrefs.SetInt("MaxSave", 1);
		Engine.LoadLevel("LevelSelect");
		Run("");
	}

	[Fact]
	public void ListsTheLevelsAndLocksThosePastTheProgress()
	{
		Assert.Equal(3, Find("Content").transform.Cast<Transform>().Count());
		foreach (Transform button in Find("Content").transform)
		{
			string number = button.GetComponentInChildren<Text>().text, name = button.Find("Button/LevelName").GetComponent<Text>().text;
			// The shown number counts from 1, so "1" must carry the name "First".
			Assert.Equal(new[] { "First", "Second", "Third" }[int.Parse(number) - 1], name);
			Assert.Equal(name == "Third", button.Find("Locked") != null);
		}
		Run("scroll Scrollbar 0");
		// Setting the scrollbar value to 0 must put the content at y 400.
		Assert.Equal(400, Find("Content").transform.localPosition.y);
	}

	[Fact]
	public void ClickedLevelOpensInTheGame()
	{
		Run("click Second");
		Assert.Equal("Game", Scene);
		Assert.Equal("_002 Second", PlayerPrefs.GetString("DebugLevel"));
	}

	[Fact]
	public void NextPreviousAndPlayChooseTheLevel()
	{
		// Next, Next, Previous ends on the second level. From a fresh load, Previous wraps to the
		// last level, "_003 Third".
		Run("click Next", "click Next", "click Previous", "click Play");
		Assert.Equal("_002 Second", PlayerPrefs.GetString("DebugLevel"));
		Engine.LoadLevel("LevelSelect");
		Run("", "click Previous", "click Play");
		Assert.Equal("_003 Third", PlayerPrefs.GetString("DebugLevel"));
	}

	[Fact]
	public void EscapeAndBackGoToTheMenu()
	{
		Run("key Escape");
		Assert.Equal("MainMenu", Scene);
		Engine.LoadLevel("LevelSelect");
		Run("", "click Back");
		Assert.Equal("MainMenu", Scene);
	}
}
