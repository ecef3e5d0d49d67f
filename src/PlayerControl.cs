/*
 * Steers the player vehicle each physics step from the accelerometer or, without one, the arrow
 * keys, raising its speed by a step that shrinks as speed grows and keeping the main camera behind
 * it. Score, speed and life icons are shown by moving named GUI objects, with y 1.2 used as
 * off-screen. Hitting a "Finish"-tagged object costs a life; at none the run ends, the five stored
 * high scores are updated and an interstitial may show. The static fields keep their values across
 * scene reloads and are read by other scripts, and Start needs Quit.bannerView already set.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {
	
	private Vector3 acceleDirect;
	private float acceleration;
	/// <summary>
	/// Base speed; realSpeed subtracts 50, so a new run reads 0 km/h.
	/// </summary>
	private float speed = 50f;
	private int point = 0;
	private int realSpeed;
	private int coin = 0;
	/// <summary>
	/// Threshold on acceleDirect.y in the keyboard branch; the arrow keys set it to plus or minus
	/// 1.01, well past it.
	/// </summary>
	private float acceleSensitivity = 0.01f;
	
	/// <summary>
	/// Camera z offset from the player: -30 keeps it behind, and game over switches it to 50.
	/// </summary>
	private float zCam = -30;
	private int life = 3;
	
	public Texture gameOver;
	
	public AudioClip auCrash;
	public AudioClip auCoin;
	public AudioClip auLife;
	/// <summary>
	/// Incremented once per finished run; an interstitial is requested and shown only while it is
	/// even, so on every other run.
	/// </summary>
	public static int count = 0;
	/// <summary>
	/// Set at game over to 1, 2 or 3 for the place reached, and read by changeTexture to pick a
	/// medal texture.
	/// </summary>
	public static int rank = 0;
	public static bool onPause = false;
	public static bool isAlive = true;
	
	// The InterstitialAd object.
    private GoogleMobileAds.Api.InterstitialAd interstitial;
	
	// The AdRequest object.
    private GoogleMobileAds.Api.AdRequest request;
	
	void OnGUI() {
		if (!isAlive){
			// Centres a box two thirds of the screen wide: on a 1200-pixel width it starts at 200
			// and is 800 wide.
			GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width/3,Screen.height/2.7f - Screen.height/5f,Screen.width/1.5f,Screen.height/6.5f), gameOver,  ScaleMode.StretchToFill, true,10);
		}
    }
	
	void Start () {
		// These statics keep the last run's values when the scene reloads, and game over left
		// timeScale at 0.2, so all are reset here.
		isAlive = true;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.orientation = ScreenOrientation.AutoRotation;
		Quit.bannerView.Hide();
		if (count % 2 == 0){
			this.RequestInterstitial();
		}
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		onPause = false;
		Time.timeScale = 1;
	}
	
	void FixedUpdate () {
		
		if (!onPause){
			// The cast binds to z before the division, so z 1234.7 gives 1234 / 10 = 123, plus 50
			// and the coin bonus.
			point = (int) transform.position.z/10 + 50 + coin;
			realSpeed = (int)(speed + acceleration) - 50;	
			
			GameObject.Find("GUI_Point").guiText.text = "Points: " + point;
			GameObject.Find("GUI_Speed").guiText.text = "Speed: " + realSpeed + "km/h";
		
			if (SystemInfo.supportsAccelerometer){
				// speed grows by acceleration each step; the vector's z is the raised speed times
				// deltaTime, and the whole vector is scaled by speed and deltaTime again, while
				// tilt on x steers.
				acceleDirect = new Vector3(Input.acceleration.x, 0, (speed += acceleration) * Time.deltaTime);
				transform.Translate( acceleDirect * speed * Time.deltaTime);
				Camera.main.transform.position = new Vector3(1000, transform.position.y + 25, transform.position.z + zCam);
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler(0f, 0,0), 5 * Time.deltaTime);
			}else {
				if (Input.GetKey(KeyCode.LeftArrow))
				   acceleDirect.y = acceleSensitivity + 1.0f;
				
				if (Input.GetKey(KeyCode.RightArrow))
				   acceleDirect.y = -acceleSensitivity - 1.0f;
				
				if (!Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow))
				   acceleDirect.y = 0.0f;
			 
			 	transform.Translate(new Vector3(0, 0, (speed += acceleration) * Time.deltaTime));
				Camera.main.transform.position = new Vector3(1000, transform.position.y + 25, transform.position.z + zCam );
			 
			 	// Left yaws at -100 degrees per second and right at +100; the Slerp that follows
			 	// pulls the heading back toward straight once the keys are released.
			 	if (acceleDirect.y > acceleSensitivity)
				   transform.Rotate(new Vector3(0, -100 * Time.deltaTime, 0), Space.Self);
				else if (acceleDirect.y < -acceleSensitivity)
				   transform.Rotate(new Vector3(0, 100 * Time.deltaTime, 0), Space.Self);
			 
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler(0f, 0,0), 5 * Time.deltaTime);
			}
			
		}
		
		// Acceleration falls in steps as realSpeed rises, e.g. realSpeed 25 gives 0.1 and anything
		// above 280 gives 0; a negative realSpeed keeps the last value.
		if (isAlive){
			if (realSpeed >= 0 && realSpeed <= 20){
				acceleration = 0.2f;
			}
		
			if (realSpeed > 20 && realSpeed <= 30){
				acceleration = 0.1f;
			}
		
			if (realSpeed > 30 && realSpeed <= 50){
				acceleration = 0.05f;
			}
		
			if (realSpeed > 50 && realSpeed <= 70){
				acceleration = 0.03f;
			}
		
			if (realSpeed > 70 && realSpeed <= 90){
				acceleration = 0.02f;
			}
		
			if (realSpeed > 90 && realSpeed <= 120){
				acceleration = 0.013f;
			}
		
			if (realSpeed > 120 && realSpeed <= 280){
				acceleration = 0.006f;
			}
		
			if (realSpeed > 280){
				acceleration = 0.000f;
			}
		}

		if (life == 3){
			GameObject.Find("GUI_Life_1").transform.position = new Vector3(0.05f, 0.94f, 0f);
			GameObject.Find("GUI_Life_2").transform.position = new Vector3(0.125f, 0.94f, 0f);
			GameObject.Find("GUI_Life_3").transform.position = new Vector3(0.2f, 0.94f, 0f);
		}
		
		if (life == 2){
			GameObject.Find("GUI_Life_1").transform.position = new Vector3(0.05f, 0.94f, 0f);
			GameObject.Find("GUI_Life_2").transform.position = new Vector3(0.125f, 0.94f, 0f);
			GameObject.Find("GUI_Life_3").transform.position = new Vector3(0f, 1.2f, 0f);
		}
		
		// Life drops one at a time, so by the time it is 1 the third icon was already moved off at
		// 2.
		if (life == 1){
			GameObject.Find("GUI_Life_1").transform.position = new Vector3(0.05f, 0.94f, 0f);
			GameObject.Find("GUI_Life_2").transform.position = new Vector3(0f, 1.2f, 0f);
		}
		
		// Keeps the player from rising: any height of 2 or more snaps back to 1.
		if (transform.position.y >= 2.0f){
			transform.position = new Vector3(transform.position.x, 1f, transform.position.z);
		}
		
		// Outside x 973 to 1026 the player is nudged 2 units back toward the road each step.
		if (transform.position.x <= 973){
			transform.Translate(new Vector3(2, 0, 0));
		}
		if (transform.position.x >= 1026){
			transform.Translate(new Vector3(-2, 0, 0));
		}
	}
	
	// Keys are read each frame: FixedUpdate misses a press and stops while paused.
	void Update () {
		if (isAlive){
			if (Input.GetKeyDown(KeyCode.Escape)){
				// timeScale 0 marks the paused state, so a second Escape resumes and moves the
				// pause menu off-screen.
				if (Time.timeScale == 0){
					onPause = false;
					Time.timeScale = 1;
					GameObject.Find("GUI_Continue").transform.position = new Vector3(0.8f, 1.2f, 0f);
					GameObject.Find("GUI_Exit").transform.position = new Vector3(0.2f, 1.2f, 0f);
					GameObject.Find("GUI_Pause").transform.position = new Vector3(0.95f, 0.935f, 1);
				}else{
					onPause = true;
					Time.timeScale = 0;
					GameObject.Find("GUI_Continue").transform.position = new Vector3(0.8f, 0.35f, 0f);
					GameObject.Find("GUI_Exit").transform.position = new Vector3(0.2f, 0.35f, 0f);
					GameObject.Find("GUI_Pause").transform.position = new Vector3(0.95f, 1.2f, 0f);
				}
			}
		}
	}
	
	void OnCollisionEnter(Collision colInfo){
		 // Check the tag	
		if(colInfo.gameObject.tag == "Finish"){
			// Each hit costs one life, with vibration and the crash sound.
			life--;
			Handheld.Vibrate();
			audio.PlayOneShot(auCrash);
			audio.Play();
			if (life <= 0){
				// On the last life the run ends: coins, obstacles and the Life pickup are removed,
				// the score moves to the final-score label, and the camera turns to face back in
				// slow motion.
				isAlive = false;
				
				GameObject.Find("GUI_Life_1").transform.position = new Vector3(0.05f, 1.2f, 0f);
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("coin")){
					Destroy(go);
				}
				
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("Finish")){
					Destroy(go);
				}
				
				Destroy(GameObject.Find("Life"));
				
				int diemcuoi = point;
				GameObject.Find("GUI_Point").transform.position = new Vector3(0.4f, 1.2f, 0f);
				GameObject.Find("GUI_Speed").transform.position = new Vector3(0.4f, 1.2f, 0f);
				GameObject.Find("GUI_Exit").transform.position = new Vector3(0.2f, 0.35f, 0f);
				GameObject.Find("GUI_Continue").transform.position = new Vector3(0.8f, 0.35f, 0f);
				GameObject.Find("GUI_Pause").transform.position = new Vector3(0.95f, 1.2f, 0f);
				GameObject.Find("GUI_FinalPoint").guiText.text = "" + diemcuoi;
				GameObject.Find("GUI_FinalPoint").transform.position = new Vector3(0.5f, 0.55f, 0.1f);
				
				this.zCam = 50;
				
				Camera.main.transform.Rotate(25, 180, 0);
				
				Time.timeScale = 0.2f;
				
				// PlayerPrefs.GetInt returns 0 for a missing key, so an empty table accepts any
				// score of 0 or more.
				int []arr = new int[5];
				arr[0] = PlayerPrefs.GetInt("1st");
				arr[1] = PlayerPrefs.GetInt("2nd");
				arr[2] = PlayerPrefs.GetInt("3rd");
				arr[3] = PlayerPrefs.GetInt("4th");
				arr[4] = PlayerPrefs.GetInt("5th");
				
				// A tie goes ahead of the stored score.
				if (diemcuoi >= arr[0]){
					GameObject.Find("GUI_Top").transform.position = new Vector3(0.5f, 0.25f, 1f);
					rank = 1;
					for (int i = arr.Length - 1; i > 0; i--){
						arr[i] = arr[i - 1];
					}
					arr[0] = diemcuoi;
				}else{
					// Example: table 500, 400, 300, 200, 100 and score 250: the loop stops at i =
					// 3, shifts 300 and 200 down and gives 500, 400, 300, 250, 200 with rank 3;
					// places 3 to 5 all get rank 3.
					if (diemcuoi >= arr[4]){
						GameObject.Find("GUI_Top").transform.position = new Vector3(0.5f, 0.25f, 1f);
						for (int i = 1; i < arr.Length; i++){
							if (diemcuoi >= arr[i]){
								if (i == 1){
									rank = 2;
								}else{
									rank = 3;	
								}
								for (int j = arr.Length - 1; j > i - 1; j--){
									arr[j] = arr[j - 1];
								}
								arr[i] = diemcuoi;
								break;
							}
						}
					}
				}
				
				PlayerPrefs.SetInt("1st", arr[0]);
				PlayerPrefs.SetInt("2nd", arr[1]);
				PlayerPrefs.SetInt("3rd", arr[2]);
				PlayerPrefs.SetInt("4th", arr[3]);
				PlayerPrefs.SetInt("5th", arr[4]);
				PlayerPrefs.Save();
				
				// The count test comes first, so IsLoaded is not reached on odd runs, when Start
				// made no interstitial.
				if (count % 2 == 0 && interstitial.IsLoaded()){
					interstitial.Show();
				}
				count +=1;	
			}
		}
	}
	
	void OnTriggerEnter(Collider trigInfo){
		// A coin counts only while visible and is hidden on pickup, so a hidden coin adds nothing.
		if (trigInfo.gameObject.renderer.enabled && trigInfo.gameObject.name == "Coin"){
			trigInfo.gameObject.renderer.enabled = false;
			coin += 20;
			audio.PlayOneShot(auCoin);
			audio.Play();
		}
		
		if (trigInfo.gameObject.name == "Life"){
			coin += 200;
			audio.PlayOneShot(auLife);
			audio.Play();
			// Lives are capped at 3, but the 200-point bonus always applies.
			if (life < 3){
				life +=1;
			}
			// The pickup is reused: it moves 5000 ahead at an integer x from 980 to 1019, since
			// the int Random.Range excludes its maximum.
			trigInfo.gameObject.transform.position = new Vector3(Random.Range(980, 1020), 3, trigInfo.gameObject.transform.position.z + 5000);
		}
	}
	
	/// <summary>
	/// Builds a new interstitial and starts loading it at once so it may be ready by game over;
	/// Quit.test picks a request that names test devices.
	/// </summary>
	private void RequestInterstitial()
    {
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		
        // Create an interstitial.
        interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);

        // Create an empty ad request.
		if (Quit.test){
	        request = new GoogleMobileAds.Api.AdRequest.Builder()
	            .AddTestDevice("SIMULATOR")         // Simulator.
	            .AddTestDevice("YOUR_TEST_DEVICE_ID")  // My test device.
	            .Build();
		}else{
			request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		}
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }
}
