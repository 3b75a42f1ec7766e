using UnityEngine;

// DESC=This class is used to uniformly move and rotate a given object.
public class SimplzTurn : MonoBehaviour {

	public Vector3 spin;
	public Vector3 move;

	void Start () {
	
	}
	
	void Update () {
		transform.Rotate(spin*Time.deltaTime);
		// Runs after Rotate and moves in local space, so the movement follows the spin.
		transform.Translate(move*Time.deltaTime);
	}
}
