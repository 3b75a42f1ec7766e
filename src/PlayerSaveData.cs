using UnityEngine;

// DESC=A serializable class that contains basic save data about the player.
[System.Serializable]
public class UserSave {
	public string name = "User";
	public Medals[] playerMedals;
	public int maxUnlockedLevel;
}

// DESC=This class loads and saves data/settings from the player.
public class PlayerSaveData : MonoBehaviour {

	public UserSave save;

	void Start () {

		save = new UserSave();
		// Returns 0 when nothing was saved yet. The key must match the one written in Save.
		save.maxUnlockedLevel = PlayerPrefs.GetInt("MaxSave", 0);
		
	}
	
	void Update () {

	}

	public void Save()
	{
		// Only the unlocked level is stored; the name and medals are not saved.
		PlayerPrefs.SetInt("MaxSave", save.maxUnlockedLevel);
	}
}
