/*
 * Drives a body that clings to grippable surfaces, launches itself while clinging and fires a
 * grappling hook while airborne. Zero vectors mean none: extendingPos is the hook head in flight
 * and hookPos the anchor. FixedUpdate moves the head and catches an anchor, Update reads Fire1,
 * applies rope forces and draws arm, hand and rope, and OnCollisionStay2D grounds the body, making
 * it kinematic.
 */
using UnityEngine;

public class CharacterControl : MonoBehaviour
{
	public float grappleSpeed = 5f;

	private bool 						grounded;
	private Rigidbody2D					body;
	private Camera						cam;
	private Vector2 					groundNormal;
	private Vector3						velo;
    public bool                         hasHook;
    private Vector3                     hookPos;
    private LineRenderer                rend;
    /// <summary>
    /// Target rope length; Update shrinks it by 3 units a second down to about 0.05, reeling the
    /// body in.
    /// </summary>
    private float                       optimalDist;
	/// <summary>
	/// Counts down in Update; contacts only ground the body once it is below zero, so landing again
	/// is blocked for 0.1 seconds.
	/// </summary>
	private float						cooldown;
	private Vector2						extendingPos;
	private Vector2						extendingDir;
	/// <summary>
	/// Set when the head must travel back to the body, after a hit, exceeding 20 units or a
	/// release.
	/// </summary>
	private bool						retract;
	public GameObject					cling;
	public GameObject					fire;
	private Animator 					anim;
	private Transform					arm;
	private Transform 					hook;
	private Transform 					hand;
	public GameObject					explosion;
	public Texture						tex;
	// Use this for initialization
	void Start () {
		arm = transform.Find("Animation/SlothAnim/LArm");
		hook = transform.Find("Animation/SlothAnim/Hook");
		hand = transform.Find("Animation/SlothAnim/Hand");
		anim = GetComponentInChildren<Animator>();
		cam = Camera.main;
		body = GetComponent<Rigidbody2D>();
		Ground(true);
        rend = GetComponent<LineRenderer>();
		extendingPos = Vector2.zero;
		extendingDir = Vector2.zero;
	}

	private float normalizedScroll;

	void OnGUI(){
		Vector2 nLinePos = cam.WorldToScreenPoint(transform.position);
		if(Input.GetAxis("Horizontal") != 0f || Input.GetAxis("Vertical") != 0f){
			Vector2 dir = (Vector3.up*Input.GetAxis("Vertical") + Vector3.right*Input.GetAxis("Horizontal")).normalized;
			for(int i = 1; i<5; i++){
				// Four markers lie along the stick direction, 3.5 units apart per unit of stick
				// and shifted by normalizedScroll so they creep outward and wrap each second; full
				// stick with i = 1 at scroll 0.5 puts one 5.25 units out.
				nLinePos = cam.WorldToScreenPoint((Vector2)transform.position+dir*(i+normalizedScroll)*(Vector3.up*Input.GetAxis("Vertical") + Vector3.right*Input.GetAxis("Horizontal")).magnitude*3.5f);
				GUI.DrawTexture(new Rect(nLinePos.x-10,Screen.height-(nLinePos.y+10),20,20), tex);
			}
		}
	}

	void FixedUpdate () {
		anim.SetBool("Grounded", grounded);
		if(hookPos == Vector3.zero && extendingPos != Vector2.zero){
			if(Vector2.Distance(extendingPos, transform.position) > 20){
				retract = true;
			}
			if(retract){
				extendingPos = Vector2.MoveTowards(extendingPos, transform.position, grappleSpeed*Time.deltaTime*4f);
				if(extendingPos == (Vector2)transform.position){
					retract = false;
					extendingPos = Vector2.zero;
				}
			}else{
				// Probes one step ahead on layer 0 only; the line from body to head then catches
				// anything that came between them. Each collider hit is expected to carry a Part.
				RaycastHit2D hit = Physics2D.Raycast(extendingPos, extendingDir, grappleSpeed*Time.deltaTime, 1);
				if(!hit){
					hit = Physics2D.Linecast(transform.position, extendingPos, 1);
				}
				if(hit){
					if(hit.transform.GetComponent<Part>().grippable){
						// retract stays set while anchored but is only acted on after hookPos
						// clears, so a released head travels back from the anchor.
						retract = true;
						hookPos = hit.point;
						Instantiate(cling, hit.point, Quaternion.identity);
						optimalDist = Vector3.Distance(transform.position, hookPos);
					}else{
						retract = true;
					}
				}else{
					extendingPos += extendingDir*grappleSpeed*Time.deltaTime;
				}
			}
		}
	}

	void Update () {
		normalizedScroll+=Time.deltaTime;
		normalizedScroll%=1f;
        cooldown-=Time.deltaTime;
		if(Input.GetButtonDown("Fire1")){
			if(grounded){
				Launch();
			}else{
				if(hookPos == Vector3.zero){
					if(extendingPos == Vector2.zero){
						Grapple();
					}else{
						retract = true;
					}
				}else{
					retract = true;
					extendingPos = hookPos;
					hookPos = Vector3.zero;
				}
			}
		}
		if(hookPos!=Vector3.zero){
			float dist = Vector3.Distance(transform.position, hookPos);
            // The vector is not normalised, so force grows with distance too: 5 units out with
            // length 4 gives 5 × 1 × 100 = 500.
            Vector3 pull = (hookPos-transform.position)*(dist-optimalDist)*100;
			float lastOptimalDist = optimalDist;
			Transform hookedBody = null;
			// Line extended 10 percent past the anchor so it still meets the surface; anything
			// closer in front becomes the new anchor, and when it meets nothing the hook lets go.
			RaycastHit2D ropeHit = Physics2D.Linecast(transform.position, hookPos + (hookPos-transform.position)*0.1f, 1);
			if(ropeHit && ropeHit.transform.GetComponent<Part>().grippable){
				hookPos = ropeHit.point;
				if(ropeHit.transform.GetComponent<Rigidbody2D>()!=null){
					// On a body with a rigidbody the anchor snaps to its transform position, and
					// that body is pulled back with half the force.
					hookPos = ropeHit.transform.position;
					hookedBody = ropeHit.transform;
				}
				optimalDist = Vector3.Distance(transform.position, hookPos);
			}else{
				hookPos = Vector3.zero;
			}
			// The length stored before re-anchoring decides whether the rope is taut, and pull
			// still uses the old anchor.
			if(dist > lastOptimalDist){
                body.AddForce(pull);
                body.AddForce(body.velocity * 0.5f);
				if(hookedBody!=null){
					hookedBody.GetComponent<Rigidbody2D>().AddForce(-pull*0.5f);
				}
			}
			if(optimalDist>0.05f){
				optimalDist-=Time.deltaTime*3;
			}
        }
		if(grounded){
			hookPos = Vector3.zero;
		}else{
			groundNormal = -body.velocity;
		}
		if(transform.parent==null){
			transform.up = Vector3.Lerp(transform.up, groundNormal, 4*Time.deltaTime);
		}
		if(body.velocity!=Vector2.zero){
			// Keeps the last non-zero velocity so the landing angle test still has a direction
			// after the body stops.
			velo = body.velocity;
		}
		if(hookPos != Vector3.zero){
			hook.gameObject.SetActive(true);
			hand.gameObject.SetActive(true);
			arm.gameObject.SetActive(false);
			hook.LookAt(hookPos);
			hand.position = hookPos;
			hand.LookAt(hook.position);
			hand.Rotate(180,0,0);
			rend.SetPosition(0, hook.position);
			rend.SetPosition(1, hookPos);
		}else if (extendingPos != Vector2.zero){
			hook.gameObject.SetActive(true);
			hand.gameObject.SetActive(true);
			arm.gameObject.SetActive(false);
			hook.LookAt(extendingPos);
			hand.position = new Vector3(extendingPos.x,extendingPos.y, transform.position.z);
			hand.LookAt(hook.position);
			hand.Rotate(180,0,0);
			rend.SetPosition(0, hook.position);
			rend.SetPosition(1, new Vector3(extendingPos.x, extendingPos.y, transform.position.z));
		}else{
			hook.gameObject.SetActive(false);
			hand.gameObject.SetActive(false);
			arm.gameObject.SetActive(true);
			rend.SetPosition(0, Vector3.zero);
			rend.SetPosition(1, Vector3.zero);
		}
	}

	private void Ground(bool grnd){
		grounded = grnd;
		if(grounded){
			extendingPos = Vector2.zero;
			body.isKinematic = true;
		}else{
			body.isKinematic = false;
		}
	}

	private void Launch(){
		Plane playerPlane = new Plane(-Vector3.forward, Vector3.zero);
		// Ungrounding first makes the body non-kinematic so the force acts; if the mouse ray
		// misses the z = 0 plane the body still leaves, with no force.
		Ground(false);
		float distance;
		if(playerPlane.Raycast(cam.ScreenPointToRay(Input.mousePosition), out distance)){
			Vector3 target = cam.ScreenPointToRay(Input.mousePosition).GetPoint(distance);
			Vector2 dir = (target - transform.position).normalized;
			if(Input.GetAxis("Horizontal") != 0f || Input.GetAxis("Vertical") != 0f){
				dir = (Vector3.up*Input.GetAxis("Vertical") + Vector3.right*Input.GetAxis("Horizontal")).normalized;
			}
			body.AddForce(dir*700);
			if(transform.parent != null){
				transform.parent.GetComponent<Rigidbody2D>().AddForce(-dir*300);
			}
		}
		transform.parent = null;

		body.mass = 1;
	}

	private void Grapple(){
		Plane playerPlane = new Plane(-Vector3.forward, Vector3.zero);
		float distance;
		if(playerPlane.Raycast(cam.ScreenPointToRay(Input.mousePosition), out distance)){
			Vector3 target = cam.ScreenPointToRay(Input.mousePosition).GetPoint(distance);
			Vector2 dir = (target - transform.position).normalized;
			if(Input.GetAxis("Horizontal") != 0f || Input.GetAxis("Vertical") != 0f){
				dir = (Vector3.up*Input.GetAxis("Vertical") + Vector3.right*Input.GetAxis("Horizontal")).normalized;
			}
			extendingPos = transform.position;
			extendingDir = dir;
			retract = false;
			Instantiate(fire, transform.position, transform.rotation);
		}
	}

	void OnCollisionStay2D(Collision2D other){
        bool stuck = false;
		if(!grounded && cooldown < 0f){
			// Above speed 4 a contact grips only if its normal is over 125 degrees from the last
			// velocity: falling straight onto flat ground gives 180 and sticks, sliding along a
			// wall gives about 90 and does not.
			if(body.velocity.magnitude>4){
				if(Vector3.Angle(other.contacts[0].normal, velo)>125 && other.transform.GetComponent<Part>().grippable){
					groundNormal = other.contacts[0].normal;
            	    Ground(true);
	                cooldown = 0.1f;
	                stuck = true;
				}
			}else{
				if(other.transform.GetComponent<Part>().grippable){
					groundNormal = other.contacts[0].normal;
            	    Ground(true);
	                cooldown = 0.1f;
	                stuck = true;
				}
			}
		}
        // Clinging to a rigidbody parents the body to it so it rides along, with mass 0.1 until
        // Launch restores 1.
        if(stuck && other.gameObject.GetComponent<Rigidbody2D>() != null){
			transform.parent = other.transform;
			transform.up = groundNormal;
			body.mass = 0.1f;
        }
	}

	void Kill()
	{
		Manager.explosion = Instantiate(explosion, transform.position, Quaternion.Euler(0,0,Random.Range(0f, 360f)))as GameObject;
		Destroy(gameObject);
	}
}
