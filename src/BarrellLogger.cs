/*
 * Records where tagged barrels sit when the scene starts so they can be rebuilt later. Start fills
 * the static positions list with a prefab, position and rotation per barrel. The static Recalc
 * then destroys every tagged barrel and spawns fresh copies from that list. Recalc needs Start to
 * have run first, since the list is created there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Barrell
{
	public GameObject go;
	public Vector3 pos;
	public Quaternion rot;
	public Barrell(GameObject gm, Vector3 po, Quaternion ro){
		go = gm;
		pos = po;
		rot = ro;
	}
}

public class BarrellLogger : MonoBehaviour {
	public GameObject barrell;
	public GameObject barrellexplosive;
	public GameObject barrellarge;
	public static GameObject sbarrell;
	public static GameObject sbarrellexplosive;
	public static GameObject sbarrellarge;

	public static List<Barrell> positions;
	// Use this for initialization
	void Start () {
		positions = new List<Barrell>();
		sbarrell = barrell;
		sbarrellexplosive = barrellexplosive;
		sbarrellarge = barrellarge;
		GameObject[] barrells = GameObject.FindGameObjectsWithTag("Barrell");
		foreach(GameObject go in barrells){
			// Only instances whose names match these two cloned prefabs are recorded; other tagged
			// objects are skipped.
			if(go.transform.name == "ExplosiveBarrell(Clone)"){
				positions.Add(new Barrell(sbarrellexplosive, go.transform.position, go.transform.rotation));
			}
			if(go.transform.name == "RegularBarrell(Clone)"){
				Debug.Log("Reg Barrell");
				positions.Add(new Barrell(sbarrell, go.transform.position, go.transform.rotation));
			}
		}
	}

	public static void Recalc(){
		GameObject[] barrells = GameObject.FindGameObjectsWithTag("Barrell");
		foreach(GameObject bar in barrells){
			Destroy(bar);
		}
		foreach(Barrell bar in positions){
			Instantiate(bar.go, bar.pos, bar.rot);
		}
	}
}
