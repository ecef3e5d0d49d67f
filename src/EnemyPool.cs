/*
 * Creates a fixed set of enemy instances once and keeps them inactive so spawners can reuse them
 * instead of creating new ones. Awake publishes the instance through the static field before any
 * Start runs, so EnemyLoop can reach it. GetPooledObject returns the first inactive entry, and the
 * caller activates it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyPool : MonoBehaviour {

	public static EnemyPool current;

	public GameObject pooledObject;

	private int poolAmount = 9;
	private bool willGrow;

	public Texture2D yellow;
	public Texture2D red;
	public Texture2D blue;

	public List<GameObject> pooledObjects;

	void Awake(){
		current = this;
	}
	
	void Start () {
		pooledObjects = new List<GameObject> ();

		for (int i = 0; i < poolAmount; i++){
			GameObject obj = (GameObject)Instantiate (pooledObject);
			// Each pass recolours every object tagged "body" in the scene, not just the new one.
			// Range(0, 4) yields 0–3, and 0 keeps the existing texture.
			GameObject[] bodies = GameObject.FindGameObjectsWithTag("body");
			foreach (GameObject body in bodies){
				int rndColor = Random.Range(0, 4);
				if (rndColor == 1) {
					body.renderer.material.mainTexture = red;
				} else if (rndColor == 2) {
					body.renderer.material.mainTexture = yellow;
				} else if (rndColor == 3){
					body.renderer.material.mainTexture = blue;
				}
			}
			obj.SetActive (false);
			pooledObjects.Add (obj);
		}
	}
	
	public GameObject GetPooledObject(){
		for (int i = 0; i < pooledObjects.Count; i++){
			if (!pooledObjects[i].activeInHierarchy){
				return pooledObjects[i];
			}
		}
		// When every entry is active and growth is off, null comes back and Move skips that spawn.
		if (willGrow){
			GameObject obj = (GameObject)Instantiate (pooledObject);
			GameObject[] bodies = GameObject.FindGameObjectsWithTag("body");
			foreach (GameObject body in bodies){
				int rndColor = Random.Range(0, 4);
				if (rndColor == 1) {
					body.renderer.material.mainTexture = red;
				} else if (rndColor == 2) {
					body.renderer.material.mainTexture = yellow;
				} else if (rndColor == 3){
					body.renderer.material.mainTexture = blue;
				}
			}
			pooledObjects.Add (obj);
			return obj;
		}
		return null;
	}
}
