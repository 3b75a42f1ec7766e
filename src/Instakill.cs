/*
 * Sends Kill to whatever enters this trigger; objects with no Kill method ignore it.
 */
using UnityEngine;

public class Instakill : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
    {
        other.transform.SendMessage("Kill", SendMessageOptions.DontRequireReceiver);
    }
}
