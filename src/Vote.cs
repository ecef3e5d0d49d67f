using UnityEngine;

public class Vote : MonoBehaviour {
	public Texture2D vote;
	public Texture2D onVote;
	
	// Use this for initialization
	void Start () {
		guiTexture.texture = vote;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseEnter(){
		transform.Translate(new Vector3(0, 0, 1));
		guiTexture.texture = onVote;
	}
	
	void OnMouseExit(){
		transform.Translate(new Vector3(0, 0, -1));
		guiTexture.texture = vote;
	}
	
	void OnMouseDown(){
		Application.OpenURL("market://details?id=com.example.racing3d");
	}
}
