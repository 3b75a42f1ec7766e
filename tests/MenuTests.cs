/*
 * Checks the splash timing and its key skip, the scene each main-menu button opens or the quit
 * flag it sets, and the hover animation of button labels.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashOpensTheMenuAfterItsFade()
	{
		Engine.LoadLevel("Splash");
		// After five seconds the splash is still shown with Shock almost opaque. One more second
		// opens the menu.
		Run("wait 5");
		Assert.Equal("Splash", Scene);
		Assert.True(Find("Shock").GetComponent<Image>().color.a > 0.9f);
		Run("wait 1");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void KeyOpensTheMenuAtOnce()
	{
		Engine.LoadLevel("Splash");
		Run("wait 0.1", "key Space");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void MenuButtonsOpenTheirScenes()
	{
		Engine.LoadLevel("MainMenu");
		Run("", "click Play");
		Assert.Equal("LevelSelect", Scene);
		Engine.LoadLevel("MainMenu");
		Run("", "click Level Editor");
		Assert.Equal("LevelEditor", Scene);
		Engine.LoadLevel("MainMenu");
		Run("", "click Quit");
		// Quit only sets the flag and logs; the base constructor clears the flag for later tests.
		Assert.True(Engine.quit);
		Assert.Contains("Exiting, disposed QT stuff", Log);
	}

	[Fact]
	public void ButtonTextRisesAndFadesWithThePointer()
	{
		Engine.LoadLevel("MainMenu");
		Transform play = Find("Play").transform;
		// Hovering Play for a second raises its label above 95 and fades it in. Moving to Quit
		// drops it below 5 and fades it out.
		Run("", "point Play", "wait 1");
		Assert.True(play.Find("Label").localPosition.y > 95);
		Assert.True(play.Find("Label").GetComponent<Text>().color.a > 0.95f);
		Assert.True(play.Find("Named").gameObject.activeSelf);
		Run("point Quit", "wait 1");
		Assert.True(play.Find("Label").localPosition.y < 5);
		Assert.True(play.Find("Label").GetComponent<Text>().color.a < 0.05f);
		Assert.False(play.Find("Named").gameObject.activeSelf);
	}
}
