using UnityEngine;

public class YesToExit : MonoBehaviour {
	public Texture2D Yes;
	public Texture2D onYes;
	// Use this for initialization
	void Start () {
		guiTexture.texture = Yes;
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
		guiTexture.texture = Yes;
	}
	
	void OnMouseDown(){
		Application.Quit();
	}
}
