/*
 * Pause button that highlights on hover and toggles between paused and running on click.
 * OnMouseDown uses Time.timeScale as the pause state and sets PlayerControl.onPause for other
 * scripts. It also moves the Continue and Exit controls to y 0.35 or back to y 1.2.
 */
using UnityEngine;

public class Pause : MonoBehaviour {

	public Texture2D pause;
	public Texture2D activePause;

	// Use this for initialization
	void Start () {

		guiTexture.texture = pause;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseEnter(){
		transform.Translate (new Vector3 (0f, 0f, 1f));
		guiTexture.texture = activePause;

	}

	void OnMouseExit(){
		transform.Translate (new Vector3 (0f, 0f, -1f));
		guiTexture.texture = pause;
	}

	void OnMouseDown(){
		// Both branches set this absolute position, which drops the z offset added on hover.
		transform.position = new Vector3 (0.95f, 1.2f, 1f);
		if (Time.timeScale == 0f){
			PlayerControl.onPause = false;
			Time.timeScale = 1f;
			GameObject.Find ("GUI_Continue").transform.position = new Vector3 (0.8f, 1.2f, 0f);
			GameObject.Find ("GUI_Exit").transform.position = new Vector3 (0.2f, 1.2f, 0f);

		} else {
			PlayerControl.onPause = true;
			Time.timeScale = 0f;
			GameObject.Find ("GUI_Continue").transform.position = new Vector3 (0.8f, 0.35f, 0f);
			GameObject.Find ("GUI_Exit").transform.position = new Vector3 (0.2f, 0.35f, 0f);
		}
	}
}
