/*
 * Builds a level-select screen. On Start it gathers level names, either from the assigned text
 * assets on mobile or from files in the folder above the data path, then creates one button per
 * level in a five-column grid. Clicking a button stores the level name in PlayerPrefs under
 * "DebugLevel" and loads the Game scene. Next, previous and Play give a second way to pick a level
 * through a wrapping current index.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

[System.Serializable]
public class Level
{
    public Object level;
}

public class LevelManager : MonoBehaviour 
{
    public Transform scroll;

    string[] files;
    int current;
    public GameObject button;

    public Sprite failure;
    public Sprite bronze;
    public Sprite silver;
    public Sprite gold;
    public Sprite developer;
    public Sprite legend;

    PlayerSaveData playerData;

    public Level[] levelsLocal;

    public static Level[] levels;

    public bool isMobile = false;
    public TextAsset[] XMLFiles;

	void Start () 
	{
        // Exposes the inspector-assigned array through the static field.
        levels = levelsLocal;
        playerData = (PlayerSaveData)FindObjectOfType(typeof(PlayerSaveData));
        // This must run before the loop, which reads files.
        RefreshFiles();
        SetLevelName();

        float width = 140;
        int perRow = 5;

        float centerSpace = 400.0f;

        for (int i = 0; i < files.Length; i++)
        {
            Debug.Log(files[i]);

            string named = Path.GetFileNameWithoutExtension(files[i]);

            GameObject go = (GameObject)Instantiate(button, Vector3.zero, Quaternion.identity);

            go.transform.parent = this.transform;

            float x = (-width * (files.Length / 2.0f)) + (width * i) - (i / perRow * (width*perRow));
            // Column i % perRow is centered on zero: for i=7, column 2 gives 280 - 350 + 70 = 0.
            x = (i % perRow * width) - (perRow*width) / 2.0f + width / 2.0f;
            // Integer division gives the row, so each row of five sits 400 units lower once y is
            // negated.
            float y = (i / perRow * (centerSpace));
            go.GetComponent<RectTransform>().localPosition = new Vector3(x,-y,0);

            go.GetComponentInChildren<UnityEngine.UI.Text>().text = string.Empty + (i+1);
            // Names of five characters or fewer get an empty label, and a nine-character name
            // shows its last four.
            go.transform.Find("Button/LevelName").GetComponent<UnityEngine.UI.Text>().text = named.Length > 5 ? named.Substring(5, named.Length - 5) : string.Empty;
            

            // The lambda captures named, which is declared inside the loop, so each button opens
            // its own level.
            go.transform.Find("Button").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => 
            {
                OpenLevel(named);
            });


            // The index is zero-based, so a maxUnlockedLevel of 0 still unlocks the first button.
            if(playerData.save.maxUnlockedLevel >= i)
            {
                Destroy(go.transform.Find("Locked").gameObject);
            }

            // Setting parent keeps world position, so the layout done under this object carries
            // over to scroll.
            go.transform.parent = scroll;
        }
	}

    /// <summary>
    /// Any medal without a case, including an unknown value, falls through to the failure sprite.
    /// </summary>
    Sprite GetMedal(Medals medal)
    {
        switch(medal)
        {
            case Medals.bronze:
                return bronze;

            case Medals.silver:
                return silver;

            case Medals.gold:
                return gold;

            case Medals.developer:
                return developer;

            case Medals.legend:
                return legend;
        }

        return failure;
    }

    public void OpenLevel(string named)
    {
        if(named == "MainMenu") { Application.LoadLevel("MainMenu");}
        else{
            PlayerPrefs.SetString("DebugLevel", named);
            Application.LoadLevel("Game");}
    }

    void Update()
    {
        if(Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("MainMenu");
        }
    }

    void OnGUI()
    {
    }

    void RefreshFiles()
    {
        // Mobile yields asset names and desktop yields full paths, and later code strips both to
        // bare names.
        if (isMobile)
        {

        List<string> final = new List<string>();


        foreach (TextAsset file in XMLFiles)
        {
            final.Add(file.name);
        }


            files = final.ToArray();

        }
        else
        {
            
        //Hack to get the directory from the _Assets folder.
        string path = Application.dataPath;
        if (path.Contains("Assets")) { }
        path = Path.GetFullPath(Path.Combine(path, ".."));

        MonoBehaviour.print(path);
        files = Directory.GetFiles(path, "_*.sloth*");
        // The file system may list them in any order; the levels are numbered by name.
        System.Array.Sort(files);
        }
    }

    public void NextLevel()
    {
        current++;
        current %= files.Length;

        SetLevelName();
    }

    public void PreviousLevel()
    {
        current--;
        // Adding Length first keeps the result non-negative: 0 becomes -1, then (-1 + 5) % 5 = 4.
        current = (current + files.Length) % files.Length;

        SetLevelName();
    }

    public void SetLevelName()
    {

    }

    public void Play()
    {
        // Uses the same key as OpenLevel, so the Game scene reads the choice the same way.
        PlayerPrefs.SetString("DebugLevel", Path.GetFileNameWithoutExtension(files[current]));
        Application.LoadLevel("Game");
    }

}
