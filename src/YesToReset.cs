using UnityEngine;

public class YesToReset : MonoBehaviour {
	public Texture2D yes;
	public Texture2D onYes;
	
	// Use this for initialization
	void Start () {
		guiTexture.texture = yes;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseEnter(){
		transform.Translate(new Vector3(0, 0, 1));
		guiTexture.texture = onYes;
	}
	
	void OnMouseExit(){
		transform.Translate(new Vector3(0, 0, -1));
		guiTexture.texture = yes;
	}
	
	void OnMouseDown(){
		PlayerPrefs.DeleteAll();
		Application.LoadLevel("Menu");
	}
}
