/*
 * Spawns enemies from the shared pool on a timer and keeps a looping motor sound in step with the
 * player's state. Start plays the clip and calls Move every two seconds. Update picks a new offset
 * every frame, so each Move uses the latest x and z.
 */
using UnityEngine;

public class EnemyLoop : MonoBehaviour {

	private float x;
	private float z;

	private float y = -25f;

	public static EnemyLoop loop;

	public AudioClip motor;

	private float moveTime = 2f;
	// Use this for initialization
	private void Start () {
		audio.loop = true;
		audio.clip = motor;
		audio.Play ();
		InvokeRepeating ("Move", moveTime, moveTime);
	}

	public void Move(){
		GameObject targetBot = EnemyPool.current.GetPooledObject();
		if (targetBot == null){
			return;
		}
		float rndRotation = Random.Range(0,360);
		targetBot.transform.position = transform.position + new Vector3 (x, y, z);
		targetBot.transform.Rotate (0f, rndRotation, 0f);
		targetBot.SetActive (true);
	}
	
	// Update is called once per frame
	private void Update () {

		// Integer Range excludes the upper bound, so x falls in -19..18 and z in 1200..3999.
		x = Random.Range (-19, 19);
		z = Random.Range (1200, 4000);



		if (PlayerControl.isAlive == false || PlayerControl.onPause == true){
			if (audio.isPlaying){
				audio.Stop();
			}
		}
		if (PlayerControl.isAlive && PlayerControl.onPause == false && audio.isPlaying == false){
			audio.Play();
		}
	}
}
