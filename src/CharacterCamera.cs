/*
 * Follows the Player-tagged object on physics steps, holding 25 units behind it on z and shifting
 * toward the mouse or stick, and turns a two-finger pinch into field-of-view changes. The target
 * is looked up each step until one exists, and its components are cached then.
 */
using UnityEngine;

public class CharacterCamera : MonoBehaviour {
	private Transform target;
	public int speed = 4;
	private Vector2 prevDist = new Vector2(0,0);
	private Vector2 curDist = new Vector2(0,0);
	private CharacterControl charcont;
	private Rigidbody2D charrig;
	private float dist = 25;
	public float MINSCALE = 2;
	public float MAXSCALE = 5;
	public float minPinchSpeed=5.0f;
	public float varianceInDistances=5.0f;
	private Camera cam;
	private float velo;
	public Camera selectedCamera;
	private float touchDelta = 0.0f;
	private float speedTouch0 =0.0f;
	private float speedTouch1 =0.0f;
	private float previousDistance = 0.0f;
	private bool usingController;
	private float damp;
	// Use this for initialization
	void Start () {
		cam = GetComponent<Camera>();
	}
	
	void FixedUpdate () {
		// Held stick input ramps damp from 0 to 1 over about a second; mouse movement switches
		// back to mouse offsets.
		if(Input.GetAxis("Horizontal") != 0f || Input.GetAxis("Vertical") != 0f){
			usingController = true;
			damp+=Time.deltaTime;
			damp = Mathf.Clamp(damp, 0, 1);
		}else{
			damp = 0;
		}
		if(Input.GetAxis("Mouse X") != 0f || Input.GetAxis("Mouse Y") != 0f){
			usingController = false;
		}
		if(target==null){
			if(GameObject.FindGameObjectWithTag("Player") != null){
				target = GameObject.FindGameObjectWithTag("Player").transform;
				charcont = target.gameObject.GetComponent<CharacterControl>();
				charrig = target.gameObject.GetComponent<Rigidbody2D>();
			}
		}else{
			if (Input.touchCount >= 2){
				Vector2 touch0 = Input.GetTouch(0).position;
				Vector2 touch1 = Input.GetTouch(1).position;
				float newDistance = Vector2.Distance(touch0, touch1);
				// The first frame of a pinch only records the spread; later frames widen or narrow
				// the view by a tenth of the pixel change, kept within 20 to 70 degrees.
				if(previousDistance == 0.0f)
					previousDistance = newDistance;
				else{
					float delta = newDistance - previousDistance;
					cam.fieldOfView+=delta*0.1f;
					cam.fieldOfView = Mathf.Clamp(cam.fieldOfView, 20f, 70f);
					previousDistance = newDistance;
				}
				
			}else{
				previousDistance = 0.0f;
			}
			velo = Mathf.Lerp(velo, charrig.velocity.magnitude, 10*Time.deltaTime);
			// A mouse 200 pixels right of centre gives a 2-unit offset after the 0.01 scale; full
			// stick at full damp gives 10.
			Vector2 diff = (Vector2)Input.mousePosition-new Vector2(Screen.width/2f, Screen.height/2f);
			if(usingController){
				diff = new Vector2(Input.GetAxis("Horizontal")*1000f, Input.GetAxis("Vertical")*1000f)*damp;
			}
			diff*=0.01f;
			transform.position = Vector3.Lerp(transform.position, target.position+new Vector3(0,0,-dist)+(Vector3)diff,( usingController ? 5 : 20)*Time.deltaTime);
		}
	}

	void Update(){
	}
}
