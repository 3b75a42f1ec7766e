using UnityEngine;

// DESC=This class is used detach any parented children of this class on start.
public class Detach : MonoBehaviour {

	void Start () {

		// This also returns this transform and deeper descendants, but only direct children are
		// moved up to this object's parent.
		foreach (Transform t in GetComponentsInChildren<Transform>())
		{
			if (t.parent == transform)
			{
				t.parent = transform.parent;
			}
		}
	}
	
	void Update () {
	
	}
}
