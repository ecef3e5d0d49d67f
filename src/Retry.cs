using UnityEngine;
using GoogleMobileAds.Api;

public class Retry : MonoBehaviour {
	public Texture2D retry;
	public Texture2D onRetry;
	
	// Use this for initialization
	void Start () {
		guiTexture.texture = retry;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseEnter(){
		transform.Translate(new Vector3(0, 0, 1));
		guiTexture.texture = onRetry;
	}
	
	void OnMouseExit(){
		transform.Translate(new Vector3(0, 0, -1));
		guiTexture.texture = retry;
	}
	
	void OnMouseDown(){
		Application.LoadLevel("gamePlay_1");
	}

}
