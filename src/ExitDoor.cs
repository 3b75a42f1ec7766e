/*
 * Calls Manager.Win when an object whose root transform is tagged Player enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitDoor : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.transform.root.CompareTag("Player")){
			Manager.Win();
		}
	}
}
