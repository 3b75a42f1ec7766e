using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Scene
{
	public SpeechLine[] lines;
}

[Serializable]
public class SpeechLine
{
	public string text;
	public int pos;
}

public class Cutscene : MonoBehaviour {
	public int state;
	public Vector3 localPosTarget;
	public float orthoSizeTarget;
	private Camera cam;
	public Scene[] scenes;
	public GameObject phraseArea;
	public Text phraseText;
	private int scene;
	private int phrase;
	public GameObject sceneObj;


	// Use this for initialization
	void Start () {
		// Scene index equals the current level; levels outside the array, or with no number (-1),
		// keep the level shown and close the cutscene.
		scene = Manager.currentLev;
		cam = GetComponent<Camera>();
		Focus();
		if(scene < 0 || scene > scenes.Length-1){
			return;
		}
		UpdateScene();
		sceneObj.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(scene < 0 || scene > scenes.Length-1){
			Destroy(transform.root.gameObject);
			return;
		}
		if(Input.anyKeyDown){
			phrase++;
			// Past the last line the cutscene is destroyed.
			if(phrase > scenes[scene].lines.Length-1){
				Destroy(transform.root.gameObject);
				sceneObj.SetActive(true);
			}else{
				UpdateScene();
			}
		}
		// Camera eases to the target of the speaker position at rate 5 per second.
		transform.localPosition = Vector3.Lerp(transform.localPosition, localPosTarget, 5*Time.deltaTime);
		cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, orthoSizeTarget, 5*Time.deltaTime);
	}

	public void Skip(){
		Destroy(transform.root.gameObject);
		sceneObj.SetActive(true);
		UpdateScene();
	}

	void Focus(){
		// pos selects a camera framing; values other than 0, 1, 2 keep the previous target.
		switch(state){
		case 0:
			localPosTarget = new Vector3(0,-7,0);
			orthoSizeTarget = 0.52f;
			break;
		case 1:
			localPosTarget = new Vector3(-13,-17,0);
			orthoSizeTarget = 0.3f;
			break;
		case 2:
			localPosTarget = new Vector3(14,-4,0);
			orthoSizeTarget = 0.3f;
			break;
		}
	}

	void UpdateScene(){
		state = scenes[scene].lines[phrase].pos;
		phraseText.text = scenes[scene].lines[phrase].text;
		// Dialogue box hides for lines with null text.
		phraseArea.SetActive(!(scenes[scene].lines[phrase].text == null));
		Focus();
	}
}
