using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// DESC=This class is used for the first page that gets loaded.
public class Splash : MonoBehaviour
{
	public Image shock;
	public Text shockText;
	
	// Use this for initialization
	IEnumerator Start()
	{
		float timer = 0;

		while (true)
		{

			// The timer runs at double speed, so the loop ends after about 1.5 seconds.
			timer += Time.deltaTime * 2.0f;

			yield return new WaitForSeconds(0);

			// All channels, alpha included, stay at or below zero until the timer passes 1, then
			// fade in.
			shock.color = Color.white * (timer - 1);

			if (timer > 3.0f) { break; }

		}

		yield return new WaitForSeconds(4.0f);

		// Loads the scene at build index 1.
		Application.LoadLevel(1);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.anyKeyDown)
		{
			Application.LoadLevel(1);
		}
	}
}
