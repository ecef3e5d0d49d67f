using UnityEngine;

public class Quit : MonoBehaviour {
	public static bool test = false;
	
	// The view.
    public static GoogleMobileAds.Api.BannerView bannerView;
	
	// The AdRequest object.
    private GoogleMobileAds.Api.AdRequest request;
	
	// Use this for initialization
	void Start () {
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.orientation = ScreenOrientation.AutoRotation;
		this.RequestBanner();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)){
			if(GameObject.Find("GUI_Exit_Table").transform.position.y == 1.5f){
				GameObject.Find("GUI_Exit_Table").transform.position = new Vector3(0.5f, 0.5f, 0.1f);
				GameObject.Find("YES_Button").transform.position = new Vector3(0.28f, 0.37f, 0.2f);
				GameObject.Find("NO_Button").transform.position = new Vector3(0.5f, 0.37f, 0.2f);
				GameObject.Find("Vote_Button").transform.position = new Vector3(0.72f, 0.37f, 0.2f);
				AnimateButtons.ControlAnimation();
			}else{
				GameObject.Find("GUI_Exit_Table").transform.position = new Vector3(0.5f, 1.5f, 0.1f);
				GameObject.Find("YES_Button").transform.position = new Vector3(0.34f, 1.2f, 0.2f);
				GameObject.Find("NO_Button").transform.position = new Vector3(0.488f, 1.2f, 0.2f);	
				GameObject.Find("Vote_Button").transform.position = new Vector3(0.638f, 1.2f, 0.2f);
				AnimateButtons.ControlAnimation();
			}
		}
	}
	
	private void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

		// The banner of an earlier start is released first.
		if (bannerView != null){
			bannerView.Destroy();
		}
        // Create a 320x50 banner at the top of the screen.
        bannerView = new GoogleMobileAds.Api.BannerView(adUnitId, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Top);

        // Create an empty ad request.
		if (test){
	        request = new GoogleMobileAds.Api.AdRequest.Builder()
	            .AddTestDevice("SIMULATOR")         // Simulator.
	            .AddTestDevice("YOUR_TEST_DEVICE_ID")  // My test device.
	            .Build();
		}else{
			request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		}		
        // Load the banner with the request.
		bannerView.Show();
        bannerView.LoadAd(request);
    }
}
