/*
 * A GUI button that swaps to a hover texture and moves one unit forward in z while the pointer is
 * over it. A click hides the high-score table, its labels and buttons by moving them above the
 * screen, and brings up a reset confirmation table with YES and NO buttons.
 */
using UnityEngine;

public class ResetHighScore : MonoBehaviour {
	public Texture2D reset;
	public Texture2D onReset;
	// Use this for initialization
	void Start () {
		guiTexture.texture = reset;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// OnMouseExit undoes both changes, so the z shift stays balanced across enter and exit.
	/// </summary>
	void OnMouseEnter(){
		transform.Translate(new Vector3(0, 0, 1));
		guiTexture.texture = onReset;
	}
	
	void OnMouseExit(){
		transform.Translate(new Vector3(0, 0, -1));
		guiTexture.texture = reset;
	}
	
	/// <summary>
	/// Only positions change here; no stored score is deleted by this click.
	/// </summary>
	void OnMouseDown(){
		GameObject.Find("GUI_HighScore").transform.position = new Vector3(0.5f, 2.0f, 1f);
		GameObject.Find("GUI_1").transform.position = new Vector3(0.5f, 1.2f, 1f);
		GameObject.Find("GUI_2").transform.position = new Vector3(0.5f, 1.2f, 1f);
		GameObject.Find("GUI_3").transform.position = new Vector3(0.5f, 1.2f, 1f);
		GameObject.Find("GUI_4").transform.position = new Vector3(0.5f, 1.2f, 1f);
		GameObject.Find("GUI_5").transform.position = new Vector3(0.5f, 1.2f, 1f);
		GameObject.Find("h1").transform.position = new Vector3(0.5f, 1.2f, 1f);
		GameObject.Find("h2").transform.position = new Vector3(0.5f, 1.2f, 1f);
		GameObject.Find("h3").transform.position = new Vector3(0.5f, 1.2f, 1f);
		GameObject.Find("h4").transform.position = new Vector3(0.5f, 1.2f, 1f);
		GameObject.Find("h5").transform.position = new Vector3(0.5f, 1.2f, 1f);
		GameObject.Find("Reset_Button").transform.position = new Vector3(0.5f, 1.2f, 1f);
		GameObject.Find("Back_Button").transform.position = new Vector3(0.5f, 1.2f, 1f);
		GameObject.Find("Reset_Table").transform.position = new Vector3(0.5f, 0.55f, 1f);
		GameObject.Find("YES_Button").transform.position = new Vector3(0.4f, 0.44f, 2f);
		GameObject.Find("NO_Button").transform.position = new Vector3(0.6f, 0.44f, 2f);
	}
}
