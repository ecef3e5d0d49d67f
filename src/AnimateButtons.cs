using UnityEngine;

public class AnimateButtons : MonoBehaviour {
	private static bool animate = true;
	private float offset;
	private float speed = 0.05f;
	// Use this for initialization; the menu's buttons start animated.
	void Start () {
		animate = true;
	}

	// Update is called once per frame; the button bobs up and down while the animation is on.
	void Update () {
		if (animate){
			float step = speed * Time.deltaTime;
			offset += step;
			transform.Translate(new Vector3(0f, step, 0f));
			if (offset >= 0.01f || offset <= -0.01f){
				speed = -speed;
			}
		}
	}

	// Stops every button's animation when it runs, and starts it when it stands.
	public static void ControlAnimation(){
		animate = !animate;
	}
}
