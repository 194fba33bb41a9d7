/*
 * Shows a how-to carousel of ad images: Start configures a HowToScreenView and either reuses
 * images held by AdsObjectInstace or downloads the ad JSON for ChannelID, then fetches the images
 * one at a time by chaining getImages coroutines. Update turns a single-finger touch from Began to
 * Ended into a swipe that moves currentSlide with wraparound, and Escape returns to the main menu
 * scene. OnGUI redraws the view on every GUI event.
 */
using UnityEngine;
using System;
using System.Collections;

public class HowToManager : MonoBehaviour {
	
	private HowToScreenView mHowToView;
	public GUIStyle btnClose;
	public GUIStyle btnMore;
	public Texture LoadingSpinner;
	public Texture LoadingBackground;
	public string ChannelID;
	private WWW mJsonAds;
	private WWW adsDownloader;
	private bool mIsLoadingData;
	private bool downloadImages;
	private AdsManager adsData;
	private int imageDownloadCount;
	private int maxSlide;
	
	private int currentSlide;
	public static event Action<Swipe> OnSwipeDetected;
	public float changeTime = 5.0f;
	public float minSwipeDistance = 0.1f;
	float screenDiagonalSize = 0.0f;
	float minSwipeDistancePixels;
	
	bool touchStarted = false;
	Vector2 touchStartPos;
	
	void Start () {
		mHowToView = new HowToScreenView();
		mHowToView.LoadView();
		screenDiagonalSize = Mathf.Sqrt((Screen.width * Screen.width) + (Screen.height*Screen.height));
		// The threshold scales with the screen diagonal; a 1080x1920 screen has a diagonal of
		// about 2203 pixels, so 0.1 gives about 220 pixels.
		minSwipeDistancePixels = minSwipeDistance * screenDiagonalSize;
		
		mHowToView.setLoadingSpinner(LoadingSpinner);
		mHowToView.setLoadingBackground(LoadingBackground);
		mHowToView.setBtnCLose(btnClose);
		mHowToView.setBtnMore(btnMore);
		// A non-null shared list is shown at once with no download; otherwise the loading spinner
		// stays up until the downloads finish.
		if (AdsObjectInstace.getInstance().items != null) {
			maxSlide = AdsObjectInstace.getInstance().items.Count;
			mHowToView.setImages(AdsObjectInstace.getInstance().items);
		} else {
			mHowToView.setIsLoading(true);
			StartCoroutine(loadAds());
		}
	}
	
	void OnGUI() {
		mHowToView.UpdateUI(true);
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.touchCount > 0) {
            Touch touch = Input.touches[0];

            switch (touch.phase) {
                 case TouchPhase.Began : 
                          touchStarted = true;
                          touchStartPos = touch.position; 
                     break;

                 case TouchPhase.Ended : 
                          // Only a touch whose Began was seen can swipe, and a Canceled touch
                          // clears the flag so its end is ignored.
                          if (touchStarted) { 
						 	ActionForSwipeGesture(touch);        
						 	touchStarted = false;                    
                         } 
                     break;

                case TouchPhase.Canceled : 
					// The touch is being canceled
                    touchStarted = false; 
                     break;

                 case TouchPhase.Moved :break;
                 case TouchPhase.Stationary :
					// Treat the position of the touch as constant (e.g. ignore it when processing movement)   
					break;
            }
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)) 
		{
			Application.LoadLevel("Apps-MainMenu"); 
		}
	}

	void ActionForSwipeGesture (Touch touch) {
		Vector2 touchEndPos = touch.position;
		float distance = Vector2.Distance (touchEndPos, touchStartPos);

		if (distance > minSwipeDistancePixels) {
			float swipeDistVertical = (touchEndPos.y - touchStartPos.y);
			float swipeDistHorizontal = (touchEndPos.x - touchStartPos.x);
			float angle = Mathf.Rad2Deg * Mathf.Atan2(swipeDistHorizontal, swipeDistVertical);
			// Atan2 takes x before y, so 0 degrees is straight up and angles turn clockwise;
			// subtracting 45 shifts the sectors so a rightward swipe (90 becomes 45) advances,
			// leftward (-90 becomes 225) goes back, and up (315) or down (135) does nothing.
			angle = (360 + angle - 45) % 360;
			
			if(angle < 90)
			{
				currentSlide++;
				if(currentSlide > maxSlide-1)
				{
					currentSlide = 0;
				}
				mHowToView.setCurrentSlide(currentSlide);

			}else if(angle < 180)
			{
			}else if(angle < 270)
			{
				currentSlide--;
				if(currentSlide < 0)
				{
					currentSlide = maxSlide-1;
				}
				mHowToView.setCurrentSlide(currentSlide);
			}
		}
	}
	IEnumerator loadAds(){
		string fullTargetURL = "http://ads.example/svc/ads.php?c="+ChannelID;
		mJsonAds = new WWW(fullTargetURL);
		while (!mJsonAds.isDone) {
			yield return null;
		}
		AdsParser parser = new AdsParser();
		adsData = parser.ParseString(mJsonAds.text);
		string timestamp = PlayerPrefs.GetString("adsTimeStamp");
		// The received timestamp is written to PlayerPrefs only when it differs from the saved
		// one.
		if (!adsData.TimeStamp.Equals(timestamp)) {
			PlayerPrefs.SetString ("adsTimeStamp", adsData.TimeStamp);
		}
		
		maxSlide = adsData.Images.Count;
		
		if (adsData.Images != null && maxSlide > 0) {
			downloadImages = true;
			StartCoroutine (getImages()); 
		} else {
			mHowToView.setIsLoading(false);
		}
	}
	
	IEnumerator getImages() {
		ImageAdsType imageAd = (ImageAdsType)adsData.Images [imageDownloadCount];
		adsDownloader = new WWW (imageAd.ImageUrl);
		while (!adsDownloader.isDone) {
			yield return null;
		}
		imageAd.setImageTexture (adsDownloader.texture);
		imageDownloadCount++;
		adsDownloader = null;
		// Each call downloads one image and, if more remain, starts the next call, so images
		// arrive in order; after the last one the view gets the full list.
		if (imageDownloadCount >= adsData.TotalAds) {
			downloadImages = false;
			
			mHowToView.setIsLoading(false);
			mHowToView.setImages(adsData.Images);
		}
		// Runs after every image, not only the last, handing the same list to the shared instance.
		AdsObjectInstace.getInstance().setItems(adsData.Images);
		if (downloadImages) {
			StartCoroutine (getImages());
		}
	}	
}
