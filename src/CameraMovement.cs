/*
 * Pans the camera while the middle mouse button is held and zooms it along z with the scroll
 * wheel, both scaled by distance from z = 0.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {
	
	public float panSpeed;
	public float zoomSpeed;
	private Transform cursor;
	void Start(){
		cursor = GameObject.Find("Cursor").transform;
	}
	
	void Update () {
		float panX = -Input.GetAxis("Mouse X")*panSpeed*Time.deltaTime;
		float panY = -Input.GetAxis("Mouse Y")*panSpeed*Time.deltaTime;
		// At z = -20 the factor is 2, so farther views pan faster.
		panX*=Mathf.Abs(transform.position.z)/10f;
		panY*=Mathf.Abs(transform.position.z)/10f;
		if(Input.GetMouseButton(2)){
			transform.Translate(panX,panY, 0);
		}
		if(!Input.GetKey(KeyCode.R)){
			float zooms = Mathf.Abs(transform.position.z)/10f;
			transform.Translate(0,0, zoomSpeed*Input.GetAxis("Mouse ScrollWheel")*zooms);
		}
	}
}
