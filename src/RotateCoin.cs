using UnityEngine;

public class RotateCoin : MonoBehaviour {
	private float x;
	private float y;
	private float z;
	// Use this for initialization
	void Start () {
		x = 0;
		y = 300;
		z = 0;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(x * Time.deltaTime, y * Time.deltaTime, z * Time.deltaTime);
	}
}
