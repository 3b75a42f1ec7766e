using UnityEngine;
using UnityEngine.UI;

// DESC=This class is for repositioning an object given a scroll value (like a scroll bar).
public class ScrollObj : MonoBehaviour {

	public Scrollbar scroll;
	public float dist = 10.0f;

	void Start () {
	
	}
	
	void Update () {
	
		// A scroll value of 1 puts the object at the origin, and a value of 0 puts it dist units
		// up.
		transform.localPosition = Vector3.up*(1.0f-scroll.value)*dist;

	}
}
