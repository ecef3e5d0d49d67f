using UnityEngine;

public class changeTexture : MonoBehaviour {
	
	public Texture2D gold;
	public Texture2D silver;
	public Texture2D copper; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerControl.rank == 1){
			guiTexture.texture = gold;
		}
		
		if (PlayerControl.rank == 2){
			guiTexture.texture = silver;
		}
		
		if (PlayerControl.rank == 3){
			guiTexture.texture = copper;
		}
	}
}
