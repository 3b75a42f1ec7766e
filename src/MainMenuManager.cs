using UnityEngine;
using UnityEngine.SceneManagement;

// DESC=This class controls the loading of different scenes from the main menu of the game.
public class MainMenuManager : MonoBehaviour {

	void Start () {
	
	}
	
	public void Quit()
	{
		Application.Quit();
	}

	public void OpenLevelEditor()
	{
		// Loads by scene name, so a scene named exactly "LevelEditor" must be in the build
		// settings.
		Application.LoadLevel("LevelEditor");
	}

	public void OpenLevelGame()
	{
		// Also loaded by name, so the level select scene must be registered as "LevelSelect".
		Application.LoadLevel("LevelSelect");
	}
}
//DESC=An enum of the different medal rankings players can acheive.
[System.Serializable]
public enum Medals
{
	none,
	bronze,
	silver,
	gold,
	developer,
	legend
}
