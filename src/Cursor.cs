/*
 * Moves a level-editor cursor to where the mouse ray meets the z = 0 plane and keeps a preview
 * copy of the chosen tile parented to it. A left click places the preview and makes a new one from
 * the stored prefab, a right click deletes what lies under the cursor, and R with the wheel
 * rotates it.
 */
using UnityEngine;

public class Cursor : MonoBehaviour {
	private Camera cam;
	private Vector3 point;
	private GameObject currentTile;
	private Transform cursor;
	private GameObject stored;
	private int currentID;
	private LevelEditor levEd;
	// Use this for initialization
	void Start () {
		cam = GetComponent<Camera>();
		cursor = GameObject.Find("Cursor").transform;
		levEd = FindObjectOfType<LevelEditor>();
	}
	
	public void ChangeTile(GameObject tile, int num){
		if(currentTile!=null){
			Destroy (currentTile);
		}
		currentTile = Instantiate(tile, cursor.transform.position, cursor.transform.rotation) as GameObject;
		currentTile.transform.parent = cursor;
		stored = tile;
		currentID = num;
	}
	
	private void SetTile(){
		if(currentTile == null){
			return;
		}
		currentTile.SendMessage("UpdatePart", currentID);
		currentTile.transform.parent = null;
		currentTile = null;
		ChangeTile(stored, currentID);
	}

	private void RemoveTile(){
		RaycastHit2D rayCastHit = Physics2D.Raycast(cursor.position, new Vector2(0f, 1f), 0.01f);
		if(rayCastHit.collider != null){
			Destroy(rayCastHit.collider.transform.root.gameObject);
		}
	}
	
	void LateUpdate () {
		// Pointers in the left 300 pixels park the cursor 3000 units up and skip all editing
		// input.
		if(Input.mousePosition.x <300){
			cursor.position = Vector3.up*3000;
			return;
		}
		Plane playerPlane = new Plane(-Vector3.forward, Vector3.zero);
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(currentTile!=null){
				Destroy(currentTile);
			}
		}
		if(Input.GetMouseButtonDown(0)){
			SetTile();
		}
		if(Input.GetMouseButtonDown(1)){
			// Hiding the cursor keeps the 0.01-unit probe off the preview's own collider; whatever
			// it hits has its whole root object destroyed.
			cursor.gameObject.SetActive(false);
			RemoveTile();
			cursor.gameObject.SetActive(true);
		}
		if(Input.GetKey(KeyCode.R)){
			cursor.Rotate(0,0, Time.deltaTime*9000*Input.GetAxis("Mouse ScrollWheel"));
		}
		if(Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.R)){
			cursor.Rotate(0,0, 90);		
		}
		if(levEd.snapping){
			// Truncates the angle to tens, so 47 degrees becomes 40.
			cursor.transform.eulerAngles = new Vector3(0,0,(int)(cursor.transform.eulerAngles.z/10)*10);
		}
		float distance;
		if(playerPlane.Raycast(cam.ScreenPointToRay(Input.mousePosition), out distance)){
			Vector3 target = cam.ScreenPointToRay(Input.mousePosition).GetPoint(distance);
			if(levEd.snapping){
				target = new Vector3(RoundPos(target.x), RoundPos(target.y), RoundPos(target.z));
			}
			cursor.position = target;
		}
	}

	private float RoundPos(float rounded){
		// Truncates toward zero in half-unit steps: 1.7 becomes 1.5 and -1.7 becomes -1.5.
		return ((int)(rounded/0.5f))*0.5f;
	}
}
