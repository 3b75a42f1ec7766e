using UnityEngine;

public class SortRandomize : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The integer overload excludes the upper bound, giving values from -3000 to 2999.
		GetComponent<SpriteRenderer>().sortingOrder = Random.Range(-3000, 3000);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
