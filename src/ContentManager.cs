/*
 * Shows server-supplied content on a Vuforia image target once something outside this class
 * reports a recognized target ID through TargetCreated. LoadJSONTargetData fetches a JSON
 * description of that target and, by its TargetType, starts a coroutine that loads a 3D asset
 * bundle, an image or address-book card, a video, an audio clip, an HTML web view or a button
 * panel. Each content kind has a loading flag, which makes OnGUI draw a spinner, and a showing
 * flag, set when its download finishes. The showing flags decide how OnTrackableStateChanged
 * reacts to tracking, what Update does with taps and which overlay buttons OnGUI draws. Closing, a
 * server error or a failed load all run TargetDeleted, HideObject and removeChild, which clears
 * the content and sets rescan.
 */
using System;
using System.Collections;
using Vuforia;
using UnityEngine;

/// <summary>
/// Implements ITrackableEventHandler so the trackable found in Start can report found and lost
/// events through OnTrackableStateChanged.
/// </summary>
public class ContentManager : MonoBehaviour, ITrackableEventHandler
{
	public Texture LoadingSpinner;
	public Texture LoadingBackground;
	public GameObject AugmentationObject;
	private WWW mJsonTargetInfo;
	private TargetData mTargetData;
	private TrackableBehaviour mTrackableBehaviour;
	
	public GUIStyle btnClose;
	public GUIStyle btnHome;
	public GUIStyle btnCallCenter;
	public GUIStyle btnDealer;
	public GUIStyle btnConsult;
	public GUIStyle btnTestDrive;
	
	/// <summary>
	/// Replaced in Start by the Android telephony device ID, and sent with every content request as
	/// the i parameter.
	/// </summary>
	private string imei = "000000000000000";
	
	private string targetId;
	private RaycastHit mHit;
	
	//tambahan
    private bool mIsShowingMenu = false;
    public bool targetLost = false;
    /// <summary>
    /// Set to true whenever content is closed, not found or fails to load; cleared again by
    /// TargetCreated.
    /// </summary>
    public bool rescan = false;
	
	// menentukan apa yang di tampilkan di augmentation
    private bool mIsLoadingTargetData = false;
	private bool mIsShowingTargetImage = false;
	private bool mIsLoadingTargetImage = false;
	
	public AnimationsManager AnimationsManager;
	
	// untuk Picture / image
	private WWW mPictureTarget;
	private PictureDataParser mPicParser;
	private GameObject imageObject;
	
	private WWW mIconTarget;
	private byte[] photo;
	
	/// <summary>
	/// Blocks further contact saves while the result dialog is open and for 3 seconds after it is
	/// closed (see CLoseMessage).
	/// </summary>
	private bool showingMessage;
	
	// untuk 3D object
	private bool mIsShowingTarget3D = false;
    private bool mIsLoadingTarget3D = false;
	private GameObject mBundleInstance;
	/// <summary>
	/// True once the loaded bundle instance has been parented under this transform; removeChild
	/// clears it so the next bundle gets attached again.
	/// </summary>
	private bool mAttached;
	
	// untuk Video
	private bool mIsShowingTargetVideo = false;
	private bool mIsLoadingTargetVideo = false;
	private GameObject videoObject;
	
	// untuk Audio
	private bool mIsShowingTargetAudio = false;
	private bool mIsLoadingTargetAudio = false;
	private WWW mAudio;
	private AudioClip mAudioClip;
	
	// untuk Html
	public string ChannelID;
	private GameObject htmlObject;
	private bool mIsShowingTargetHtml = false;
	
	private UniWebView _webView;
	
	// untuk show / hide
	private bool showingHtml;
	
	/// <summary>
	/// mHasBeenFound, mLostTracking and mSecondsSinceLost form the delayed video pause: HideVideo
	/// starts the timer, Update pauses the video after 2 seconds and ShowVideo cancels the timer.
	/// </summary>
	private bool mHasBeenFound;
	private bool mLostTracking;
	private float mSecondsSinceLost;
	
	// untuk Button
	private VideoCover cVideo;
	/// <summary>
	/// Layout values derived from the screen size in Start and reused by every OnGUI button
	/// rectangle.
	/// </summary>
	private int button_width;
	private int gap;
	private int available_height;
	
	private bool mIsShowingTargetButton = false;
	private bool mIsLoadingTargetButton = false;
	private Texture2D buttonTexture;
	
	/// <summary>
	/// Taken from the button-type target data: buttonMain and buttonMainTitle hold the URLs and
	/// labels of three main buttons, and buttonLink holds three bottom-row URLs and, at index 3, a
	/// phone number.
	/// </summary>
	private ArrayList buttonMain;
	private ArrayList buttonMainTitle;
	private ArrayList buttonLink;
	
    private GUIStyle mOKButtonBgStyle = null;	// style for custom tracking image dialog button
	
	void Start()
	{
		// Get the tracking behaviour
		mTrackableBehaviour = AugmentationObject.transform.GetComponent<TrackableBehaviour>();
		if (mTrackableBehaviour) {
			mTrackableBehaviour.RegisterTrackableEventHandler(this);
		}
		
        mOKButtonBgStyle = new GUIStyle();
        mOKButtonBgStyle.normal.background = Resources.Load("UserInterface/capture_button_pressed_XHigh") as Texture2D;
		mOKButtonBgStyle.font =  Resources.Load("Helvetica-Regular_big_xhdpi") as Font;
		
		// The dpi branches overwrite the font set above: screens above 260 dpi get the big font
		// and lower densities get the regular one.
		if (Screen.dpi > 300) 
		{
			// XXHigh - 
			mOKButtonBgStyle.font =  Resources.Load("Helvetica-Regular_big_xhdpi") as Font;
		}else if (Screen.dpi > 260) {
			// XHigh - 
			mOKButtonBgStyle.font =  Resources.Load("Helvetica-Regular_big_xhdpi") as Font;
		}else{
			// High - 
			mOKButtonBgStyle.font =  Resources.Load("Helvetica-Regular") as Font;
		}
		mOKButtonBgStyle.normal.textColor = Color.white;
		mOKButtonBgStyle.alignment = TextAnchor.MiddleCenter;
		
		// Disables every renderer and collider under AugmentationObject, so nothing is visible or
		// tappable until content has loaded.
		HideObject();
		
		// buat 5 card button
		button_width = Screen.width / 8;
		mOKButtonBgStyle.fontSize = button_width/2 - button_width/5;
		gap = (Screen.width-(button_width*4))/5;
		// gap works out to about a tenth of the width, so the 10-pixel floor only applies on very
		// narrow screens.
		if (gap < 10)
		{
			gap = 10;
		}
		available_height = Screen.height-button_width*2-25;
		
		// Goes through the Android Java bridge (see GetTheDeviceID), so Start depends on running
		// as an Android player.
		imei = GetTheDeviceID();
		
	}

	void Update()
	{
		// cek if Gambar
		if (mIsShowingTargetImage)
		{
			// cek if object yang di tampilkan gambar
			if (mTargetData.TargetType.Equals("image"))
			{
				if(Input.GetMouseButtonUp(0)){
					Ray _ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					// Casts up to 1000 units from the tap point; checkHit then accepts the hit
					// only if one of the collider's direct children is tagged TargetInformation.
					if(Physics.Raycast(_ray,out mHit,1000)){
						if (checkHit(mHit, "TargetInformation"))
						{
							showingHtml = true;
							
							_webView = new GameObject("WebViewObject").AddComponent<UniWebView>();

							_webView.insets = new UniWebViewEdgeInsets(70, 10, 70, 10);
							_webView.url = mTargetData.TargetLinkUrl;
							_webView.Load();
							_webView.Show();
						}
					}
				}
			}else{
				// Any other type that reaches mIsShowingTargetImage is an "addressbook" card,
				// whose tap saves a contact; showingMessage stops repeated saves while the dialog
				// is open.
				if (!showingMessage)
				{
					if(Input.GetMouseButtonUp(0)){
						Ray _ray = Camera.main.ScreenPointToRay (Input.mousePosition);
						if(Physics.Raycast(_ray,out mHit,1000)){
							if (checkHit(mHit, "TargetInformation"))
							{
								AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		                		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
								string strPhone = string.Empty;
								// Phones and emails are each joined with '#' and no trailing
								// separator, so ["111","222"] becomes "111#222"; an empty list
								// gives an empty string.
								for (int i = 0; i < mTargetData.Phones.Count; i++)
								{
									string phone = (string)mTargetData.Phones[i];
									strPhone = strPhone + phone;
									if (i < mTargetData.Phones.Count - 1)
									{
										strPhone = strPhone + "#";
									}
								}
		
								string strEmail = string.Empty;
								for (int i = 0; i < mTargetData.Emails.Count; i++)
								{
									string email = (string)mTargetData.Emails[i];
									strEmail = strEmail + email;
									if (i < mTargetData.Emails.Count - 1)
									{
										strEmail = strEmail + "#";
									}
								}
		
								// The address always has three '#'-separated parts, even when some
								// of them are empty.
								string strAddress = mTargetData.Address1 + "#" + mTargetData.Address2 + "#" + mTargetData.Address3;
		
								// photo holds the icon bytes fetched by loadAddressBookPicture,
								// which downloadImage starts after the card thumbnail has loaded.
								bool res = activity.Call<bool>("addContact", mTargetData.TargetTitle, strPhone, strEmail, strAddress, photo);
								if (res)
								{
									showingMessage = true;
									ErrorMsg.New("Save Contact", "Contact successfully saved", CLoseMessage);
								}
								else
								{
									showingMessage = true;
									ErrorMsg.New("Save Contact", "Contact already exist", CLoseMessage);
								}
							}
						}
					}
				}
			}
		}
		
		// cek if Video
		if (mIsShowingTargetVideo && mHasBeenFound && mLostTracking) 
		{
			// Clearing mLostTracking after the pause means each loss pauses at most once; at 30
			// fps the pause comes on about the 61st frame after the loss.
			if (mSecondsSinceLost > 2.0f) 
			{
				// Lost for more than 2 seconds, pause video
				VideoPlaybackBehaviour vb = videoObject.GetComponent("VideoPlaybackBehaviour") as VideoPlaybackBehaviour;
				if (vb != null && vb.CurrentState == VideoPlayerHelper.MediaState.PLAYING)
				{
					vb.VideoPlayer.Pause();
				}
			
				mLostTracking = false;
			}
		
			// Count seconds
			mSecondsSinceLost += Time.deltaTime;
		
		}

	}

	void OnGUI()
	{
		// cek jika sedang loading
		if ((mIsLoadingTargetData) || (mIsLoadingTarget3D) || (mIsLoadingTargetImage) || (mIsLoadingTargetVideo) || (mIsLoadingTargetAudio) || (mIsLoadingTargetButton))
		{
			// tampilkan spinner loading
			// Draw background
			Rect bgRect = new Rect((Screen.width / 2f) - (LoadingBackground.width / 2f), (Screen.height / 2f) - (LoadingBackground.height / 2f), LoadingBackground.width, LoadingBackground.height);
			GUI.DrawTexture(bgRect, LoadingBackground);
	
			// Draw spinner
			Matrix4x4 matrixBackup = GUI.matrix;
	
			// The spinner turns 4 degrees per rendered frame, so its speed follows the frame rate.
			float rotateAngle = Time.frameCount * 4;
			Rect spinnerRect = new Rect((Screen.width / 2f) - (LoadingSpinner.width / 2f), (Screen.height / 2f) - (LoadingSpinner.height / 2f), LoadingSpinner.width, LoadingSpinner.height);
            GUIUtility.RotateAroundPivot(rotateAngle, spinnerRect.center);
			GUI.DrawTexture(spinnerRect, LoadingSpinner);
			
			// Restore
			GUI.matrix = matrixBackup;
		}
		
		// cek jika menampilkan objek
		if ((mIsShowingTargetImage) || (mIsShowingTarget3D) || (mIsShowingTargetVideo) || (mIsShowingTargetAudio) || (mIsShowingTargetHtml) || (mIsShowingTargetButton))
		{
			// cek if Web View is Open
			if(showingHtml)
			{
				// Destroys the whole web view GameObject and then returns to the normal content
				// overlay on the next GUI pass.
				if (GUI.Button(new Rect(Screen.width - (button_width-5), 5, button_width-10, button_width-10), "",btnClose) && _webView != null)
				{
					showingHtml = false;
					Destroy(_webView.gameObject);
				}
				
			}
			else
			{
				// show for "real" object
				if (mIsShowingTargetButton)
				{	
					// show header picture
					if (buttonTexture != null)
					{
						// The header image fills the width minus 5-pixel margins and keeps its
						// aspect ratio; for example, a 1080-wide screen and an 800 x 400 texture
						// give a height of 1070 * 400 / 800 = 535.
						int height = (Screen.width-10)*buttonTexture.height/buttonTexture.width;
						int available_height_right = Screen.height-button_width*3;
						
						GUI.DrawTexture(new Rect(5, 5, Screen.width-10, height), buttonTexture);
						
						// The three main buttons are half the screen wide and start at a quarter
						// of the width. With H = 1920 and button_width = 135,
						// available_height_right = 1515 and the buttons sit at y = 690, 960 and
						// 1229. The lists need at least three entries.
						if(GUI.Button(new Rect((Screen.width/4)+2,(button_width*2)+(available_height_right/2)-(button_width/2)-button_width*2,(Screen.width/2)-4,button_width),(string)this.buttonMainTitle[0], mOKButtonBgStyle))
						{
							_webView = new GameObject("WebViewObject").AddComponent<UniWebView>();
							
							_webView.insets = new UniWebViewEdgeInsets(10, 10, 10, 10);
							_webView.url = (string)this.buttonMain[0];
							_webView.Load();
							_webView.Show();
						}
						if(GUI.Button(new Rect((Screen.width/4)+2,(button_width*2)+(available_height_right/2)-(button_width/2),(Screen.width/2)-4,button_width),(string)this.buttonMainTitle[1], mOKButtonBgStyle))
						{
							_webView = new GameObject("WebViewObject").AddComponent<UniWebView>();
							
							_webView.insets = new UniWebViewEdgeInsets(10, 10, 10, 10);
							_webView.url = (string)this.buttonMain[1];
							_webView.Load();
							_webView.Show();
						}
						if(GUI.Button(new Rect((Screen.width/4)+2,(button_width*2)+(available_height_right/2)+(button_width/2)+button_width,(Screen.width/2)-4,button_width),(string)this.buttonMainTitle[2], mOKButtonBgStyle))
						{
							_webView = new GameObject("WebViewObject").AddComponent<UniWebView>();
							
							_webView.insets = new UniWebViewEdgeInsets(10, 10, 10, 10);
							_webView.url = (string)this.buttonMain[2];
							_webView.Load();
							_webView.Show();
						}
						
					}
					// show button
					if (GUI.Button(new Rect(gap, Screen.height - (button_width+15), button_width, button_width), "", btnDealer))
					{
						_webView = new GameObject("WebViewObject").AddComponent<UniWebView>();
						
						_webView.insets = new UniWebViewEdgeInsets(10, 10, 10, 10);
						_webView.url = (string)this.buttonLink[0];
						_webView.Load();
						_webView.Show();
					}
					if (GUI.Button(new Rect(gap*2 + button_width, Screen.height - (button_width+15), button_width, button_width), "",btnConsult))
					{
						_webView = new GameObject("WebViewObject").AddComponent<UniWebView>();
						
						_webView.insets = new UniWebViewEdgeInsets(10, 10, 10, 10);
						_webView.url = (string)this.buttonLink[1];
						_webView.Load();
						_webView.Show();
					}
					if (GUI.Button(new Rect(gap*3 + button_width*2, Screen.height - (button_width+15), button_width, button_width), "",btnTestDrive))
					{
						_webView = new GameObject("WebViewObject").AddComponent<UniWebView>();
						
						_webView.insets = new UniWebViewEdgeInsets(10, 10, 10, 10);
						_webView.url = (string)this.buttonLink[2];
						_webView.Load();
						_webView.Show();
					}
					// The fourth buttonLink entry is treated as a phone number and passed to the
					// Android activity's call method.
					if (GUI.Button(new Rect(gap*4 + button_width*3, Screen.height - (button_width+15), button_width, button_width), "",btnCallCenter))
					{
						AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

						string strPhone = (string)this.buttonLink[3];
						activity.Call<bool>("call", strPhone);
					}
				}
				
				// show close button
				if (GUI.Button(new Rect(Screen.width - (button_width-5) - 1, 5, button_width-10, button_width-10), "", btnClose))
				{
					rescan = true;
					TargetDeleted();
					HideObject();
					removeChild();
					if (videoObject != null)
					{
						Destroy(videoObject.GetComponent("VideoPlaybackBehaviour"));
					}
					if (audio != null)
					{
						audio.Pause ();
						audio.clip = null;
					}
					
					if (_webView != null)
					{
						Destroy (_webView);
					}
				}
			}
		}
		else
		{
			// tampilkan tombol HOME
			if (!mIsShowingMenu)
			{
				// Only shown when no content is displayed; it leaves the AR scene for the main
				// menu scene.
				if (GUI.Button(new Rect(5, 5, button_width-10, button_width-10), "", btnHome))
				{
					Application.LoadLevel("Apps-MainMenu");
				}
			}
		}
	}

	// ADD TARGET
	public void TargetCreated(string _targetID)
    {
        // Clears rescan before the lookup starts. The coroutine then sets mIsLoadingTargetData
        // itself while the request is running.
        mIsLoadingTargetData = false;
        rescan = false;

        // cek targetnya ada atau tidak di server
        StartCoroutine(LoadJSONTargetData(_targetID));
    }
	
	// REMOVE TARGET
	public void TargetDeleted()
    {
        // Only resets state. Callers pair it with HideObject and removeChild to hide or destroy
        // the objects that are already shown.
        mIsLoadingTargetData = false;
        mIsLoadingTargetImage = false;
        mIsLoadingTarget3D = false;
        mIsLoadingTargetVideo = false;
        mIsLoadingTargetAudio = false;
        mIsLoadingTargetButton = false;
        
        mIsShowingTargetHtml = false;
        mIsShowingTargetImage = false;
        mIsShowingTarget3D = false;
        mIsShowingTargetVideo = false;
        mIsShowingTargetAudio = false;
        mIsShowingTargetButton = false;

        mTargetData = null;
    }
	
	// JIKA STATUS BERUBAH
	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
	{
		// baca status TARGET
		if (newStatus == TrackableBehaviour.Status.DETECTED ||
			newStatus == TrackableBehaviour.Status.TRACKED||
			newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
		{
			// target ketemu
			if (mIsShowingTarget3D) 
			{
				// The bundle is parented under this transform at its local origin on the first
				// found event after it loads, so a bundle that finishes loading while the target
				// is out of view appears as soon as the target is found.
				if ((!mAttached) && (mBundleInstance))
				{
					mBundleInstance.transform.parent = transform;
					mBundleInstance.transform.localPosition = new Vector3(0,0,0);
					mBundleInstance.transform.gameObject.SetActive(true);
					mAttached = true;
				}
				Show3D();
			}
			else 
			{
				if (mIsShowingTargetImage)
				{
					if (AugmentationObject != null)
					{
						AnimationsManager.PlayAnimationTo3D(AugmentationObject);
					}
				}
				else
				{
					if (mIsShowingTargetVideo)
					{
						ShowVideo();
					}
					else
					{
						if (mIsShowingTargetAudio) 
						{
							PlayAudio();
						}
						else
						{
							if (mIsShowingTargetHtml)
							{
								if (htmlObject != null)
								{
									AnimationsManager.PlayAnimationTo3D(htmlObject);
								}
							}
						}
					}
				}
			}
		}
		else
		{
			// target tidak ketemu
			if (mIsShowingTarget3D) 
			{
				HideObject();
			}
			else
			{
				// Image and html cards are animated back to 2D on AugmentationObject, rather than
				// being hidden, when tracking is lost.
				if (mIsShowingTargetImage || mIsShowingTargetHtml)
				{
					if (AugmentationObject != null)
					{
						AnimationsManager.PlayAnimationTo2D(AugmentationObject);
					}
				}
				else
				{
					if (mIsShowingTargetVideo)
					{
						// Hides the renderers right away but only starts the lost-tracking timer;
						// Update does the actual pause later.
						HideObject();
						HideVideo();
					}
					else
					{
						if (mIsShowingTargetAudio) 
						{
							PauseAudio();
						}
						else
						{
							if (mIsShowingTargetHtml)
							{
								if (htmlObject != null)
								{
									AnimationsManager.PlayAnimationTo2D(htmlObject);
								}
							}
						}
					}
				}
			}
		}
	}
	
	// show Object
	public void Show3D() {
		
		// Enables every renderer and collider under the bundle instance. HideObject does the
		// reverse.
		if (mBundleInstance != null)
		{
			Renderer[] rendererComponents = mBundleInstance.transform.gameObject.GetComponentsInChildren<Renderer>();
			Collider[] colliderComponents = mBundleInstance.transform.gameObject.GetComponentsInChildren<Collider>();

			// Enable rendering:
			foreach (Renderer component in rendererComponents)
			{
				component.enabled = true;
			}
			
			// Enable colliders:
			foreach (Collider component in colliderComponents) 
			{
				component.enabled = true;
			}
		}
	}
	// show Object
	public void ShowImage() {
		
		if (imageObject != null)
		{
			Renderer[] rendererComponents = imageObject.gameObject.GetComponentsInChildren<Renderer>();
			Collider[] colliderComponents = imageObject.GetComponentsInChildren<Collider>();

			// Enable rendering:
			foreach (Renderer component in rendererComponents)
			{
				component.enabled = true;
			}
			
			// Enable colliders:
			foreach (Collider component in colliderComponents) 
			{
				component.enabled = true;
			}
		}
	}
	// show Object
	public void ShowHtml() {
		
		if (htmlObject != null)
		{
			Renderer[] rendererComponents = htmlObject.gameObject.GetComponentsInChildren<Renderer>();
			Collider[] colliderComponents = htmlObject.GetComponentsInChildren<Collider>();

			// Enable rendering:
			foreach (Renderer component in rendererComponents)
			{
				component.enabled = true;
			}
			
			// Enable colliders:
			foreach (Collider component in colliderComponents) 
			{
				component.enabled = true;
			}
		}
	}
	
	// show Video
	public void ShowVideo() {
		
		// Makes the video surface visible and tappable before autoplay is attempted.
		if (videoObject != null)
		{
			Renderer[] rendererComponents = videoObject.gameObject.GetComponentsInChildren<Renderer>();
			Collider[] colliderComponents = videoObject.GetComponentsInChildren<Collider>();

			// Enable rendering:
			foreach (Renderer component in rendererComponents)
			{
				component.enabled = true;
			}
			
			// Enable colliders:
			foreach (Collider component in colliderComponents) 
			{
				component.enabled = true;
			}
		}
		
		//play video
		VideoPlaybackBehaviour vb = videoObject.GetComponent("VideoPlaybackBehaviour") as VideoPlaybackBehaviour;
		if (vb != null && vb.AutoPlay && vb.VideoPlayer.IsPlayableOnTexture())
		{
			VideoPlayerHelper.MediaState state = vb.VideoPlayer.GetStatus();
			if (state == VideoPlayerHelper.MediaState.PAUSED || state == VideoPlayerHelper.MediaState.READY || state == VideoPlayerHelper.MediaState.STOPPED)
			{
				PauseOtherVideos(vb);
				vb.VideoPlayer.Play(false, vb.VideoPlayer.GetCurrentPosition());
			} 
			else if (state == VideoPlayerHelper.MediaState.REACHED_END)
			{
				PauseOtherVideos(vb);
				vb.VideoPlayer.Play(false, 0);
			}
		}
		
        // Marks the video as found and cancels any pending lost-tracking pause in Update.
        mHasBeenFound = true;
        mLostTracking = false;
	}

	// hide Video
	public void HideVideo() 
	{
        // Need to wait a few seconds before pausing video
        mLostTracking = true;
        mSecondsSinceLost = 0;
	}
	
	// hide Object
	public void HideObject() {
		
		if (mBundleInstance != null)
		{
			Renderer[] rendererComponents = mBundleInstance.transform.gameObject.GetComponentsInChildren<Renderer>();
			Collider[] colliderComponents = mBundleInstance.transform.gameObject.GetComponentsInChildren<Collider>();

			// Disable rendering:
			foreach (Renderer component in rendererComponents)
			{
				component.enabled = false;
			}
			
			// Disable colliders:
			foreach (Collider component in colliderComponents) 
			{
				component.enabled = false;
			}
		}
		
		// Turning colliders off also disables the tap raycasts in Update, so hidden cards cannot
		// be tapped.
		Renderer[] rendererComponents2 = AugmentationObject.gameObject.GetComponentsInChildren<Renderer>();
		Collider[] colliderComponents2 = AugmentationObject.GetComponentsInChildren<Collider>();

		// Disable rendering:
		foreach (Renderer component in rendererComponents2)
		{
			component.enabled = false;
		}
		
		// Disable colliders:
		foreach (Collider component in colliderComponents2) 
		{
			component.enabled = false;
		}
	}

	// AUDIO
	public void PlayAudio() 
	{
		// audio is the component's AudioSource shortcut, so these calls do nothing when this
		// GameObject has no AudioSource.
		if (audio != null)
		{
			audio.Play();
		}
	}

	public void PauseAudio() {
		if (audio != null)
		{
			audio.Pause();
		}
	}

	// Tambahan
	public void SetIsShowingMenu(bool isShowing) {
        mIsShowingMenu = isShowing;
    }
	
	//*** COROUTINE
	IEnumerator LoadJSONTargetData(string targetId) {
		
		// ambil info target dari server
		string fullTargetURL = "http://ar.example/client/svc/content.php?t=" + targetId + "&c=" + ChannelID + "&p=android&i=" + imei;
		mIsLoadingTargetData = true;

		WWW mJsonTargetInfo = new WWW(fullTargetURL);
		// Polls once per frame until the request completes; the spinner shows during this wait.
		while (!mJsonTargetInfo.isDone) {
			yield return null;
		}

		JSONParser parsing = new JSONParser();
		mTargetData = parsing.ParseString(mJsonTargetInfo.text);

		mIsLoadingTargetData = false;
		
		// An ErrorCode of "0" means the target exists; any other code takes the rescan path below.
		if (mTargetData.ErrorCode.Equals("0"))
		{
			// menampilkan info yang sesuai target info
			if (mTargetData.TargetType.Equals("3d"))
			{
				mIsLoadingTarget3D = true;

				// TargetDesc is the cache version for the bundle; a non-numeric value makes
				// int.Parse throw, which ends this coroutine.
				int ver = int.Parse(mTargetData.TargetDesc);
				StartCoroutine(load3d(mTargetData.TargetFile, ver));
			}
			else if (mTargetData.TargetType.Equals("image") || mTargetData.TargetType.Equals("addressbook"))
			{
				// Image and addressbook share the PictureObjectPrefab card. The last argument, 1
				// for addressbook and 0 for image, selects the card variant, and the two types
				// download different URLs.
				imageObject = AugmentationObject.transform.Find("PictureObjectPrefab").gameObject;
				mPicParser = new PictureDataParser();
				mPicParser.SetPictureObject(AugmentationObject);
				if (mTargetData.TargetType.Equals("addressbook"))
				{
					mPicParser.UpdatePictureData(mTargetData.TargetTitle, mTargetData.TargetSubTitle, 1);
					
					mIsLoadingTargetImage = true;
					StartCoroutine(downloadImage(mTargetData.TargetThumbUrl));
				}
				else
				{
					mPicParser.UpdatePictureData(mTargetData.TargetTitle, mTargetData.TargetSubTitle, 0);
					
					mIsLoadingTargetImage = true;
					StartCoroutine(downloadImage(mTargetData.TargetMediaUrl));
				}
			}
			else if (mTargetData.TargetType.Equals("video")) {
				
				// MENAMPILKAN Video Player
				videoObject = AugmentationObject.transform.Find("VideoAn").gameObject;
				if (videoObject != null)
				{
					// Button for starting playback
					Texture buttonPlay = Resources.Load("icon_play", typeof(Texture)) as Texture;
					
					// Loading image
					Texture busy = Resources.Load("icon_loading", typeof(Texture)) as Texture;
					
					// Error image
					Texture error = Resources.Load("icon_error", typeof(Texture)) as Texture;
				
					// Adds a fresh playback behaviour for this target's file along with the play,
					// loading and error icons; the close button destroys it again.
					VideoPlaybackBehaviour vd = (VideoPlaybackBehaviour) videoObject.AddComponent( typeof( VideoPlaybackBehaviour ) );
					vd.init(mTargetData.TargetFile, true, buttonPlay, busy, error);
				}
	
				mIsLoadingTargetVideo = true;
				StartCoroutine(loadVideoCover(mTargetData.TargetThumbUrl));
			}
			else if (mTargetData.TargetType.Equals("audio")) 
			{
				mIsLoadingTargetAudio = true;
				StartCoroutine(loadAudioFile(mTargetData.TargetFile));
			}
			else if (mTargetData.TargetType.Equals("html")) 
			{
				// HTML has no loading phase: the web view is attached to the WebView child and
				// shown right away.
				htmlObject = AugmentationObject.transform.Find("WebView").gameObject;
				ShowHtml();
				mIsShowingTargetHtml = true;
				
				_webView = htmlObject.AddComponent<UniWebView>();

				_webView.insets = new UniWebViewEdgeInsets(70, 10, 70, 10);
				_webView.url = mTargetData.TargetHtmlUrl;
				_webView.Load();
				_webView.Show();
			}
			else if (mTargetData.TargetType.Equals("button")) 
			{
				buttonMain = mTargetData.ButtonMain;
				buttonMainTitle = mTargetData.ButtonMainTitle;
				buttonLink = mTargetData.ButtonLink;
				// A 1x1 placeholder that is replaced once loadButtonCover finishes; OnGUI only
				// checks that it is not null.
				buttonTexture = new Texture2D(1,1);
				
				mIsLoadingTargetButton = true;
				StartCoroutine(loadButtonCover(mTargetData.TargetThumbUrl));
			}
		}
		else
		{
			// target tidak ada, user bisa scan ulang
			rescan = true;
			TargetDeleted();
			HideObject();
			removeChild();
		}
	}

	//*** COROUTINE

	// 3d
	IEnumerator load3d(string url, int version) {
		// Wait for the caching system to be ready
    	while (!Caching.ready)
        	yield return null;
		
		// Start the download
    	WWW www = WWW.LoadFromCacheOrDownload(url, version);
    	yield return www;
    	
		// Check if the download contains an error
	    if (www.error != null) {
	       Error3d();
	       // Error3d resets everything first, and the throw then ends the coroutine.
	       throw new UnityException("WWW download had an error: " + www.error);
	    }
		
		// Load the asset from the downloaded bundle
	    AssetBundle bundle = www.assetBundle;
		
		Debug.Log("Object3D:"+mTargetData.TargetFile+":"+mTargetData.TargetAssetName);
		
		if (www.assetBundle != null)
		{
			// cek jika bundle berupa main asset (untuk asset bundle desktop)
			if (www.assetBundle.mainAsset != null)
			{
				try
		        {
					// Clone the asset
					mBundleInstance = Instantiate(bundle.mainAsset) as GameObject;
				    if (mBundleInstance == null)
				        Debug.Log("Could not instantiate main asset in asset bundle.");
				}
		        catch(Exception e)
		        {
					Debug.LogError(e.Message);
					Error3d();
		        }
			}
			else // untuk asset bundle android
			{
				// cek object name dulu, baru load object dari bundle
				try
		        {
					// Clone the asset
					mBundleInstance = Instantiate(bundle.Load(mTargetData.TargetAssetName)) as GameObject;
				    if (mBundleInstance == null)
				        Debug.Log("Could not instantiate main asset in asset bundle.");
				}
		        catch(Exception e)
		        {
					Debug.LogError(e.Message);
					Error3d();
		        }
			}
			
			// Unload the assetbundle without destroying the previously loaded asset
	    	bundle.Unload(false);
		}
		
		// show / hide the object when target is shown / hide
		if (mBundleInstance != null)
		{
			mIsLoadingTarget3D = false;
			mIsShowingTarget3D = true;
		}
		else
		{
			Error3d();
		}
	}

	//* image
	protected IEnumerator downloadImage(string url) 
	{
		if (mTargetData != null)
		{
			mPictureTarget = new WWW(url);
		}

		while (!mPictureTarget.isDone) {
			yield return null;
		}

		// On success it shows the card and starts fetching the contact icon; any download error
		// clears all content through Error3d.
		if (mPictureTarget.error == null && mTargetData != null)
		{
			mPicParser.UpdatePictureThumb(mPictureTarget.texture);
			mIsLoadingTargetImage = false;
			mIsShowingTargetImage = true;
			StartCoroutine(loadAddressBookPicture(mTargetData.TargetIcon));
			ShowImage();
		}
		else
		{
			Error3d();
		}
	}
	//* audio
	private IEnumerator loadAudioFile(string aurl) 
	{
		mAudio = new WWW(aurl);
		while (!mAudio.isDone) {
			yield return null;
		}
		
		// Creates a non-3D, streamed clip and starts playing it straight away, whatever the
		// current tracking state.
		audio.clip = mAudio.GetAudioClip(false, true);
		audio.Play();
		
		mIsLoadingTargetAudio = false;
		mIsShowingTargetAudio = true;
	}
	//* video
	private IEnumerator loadVideoCover(string curl) 
	{
		WWW mCoverVideo = new WWW(curl);
		while (!mCoverVideo.isDone) {
			yield return null;
		}

		// The downloaded cover becomes the video surface texture before ShowVideo runs.
		videoObject.renderer.material.mainTexture = mCoverVideo.texture;
		
		mIsLoadingTargetVideo = false;
		mIsShowingTargetVideo = true;
		ShowVideo();
	}
	//* button
	private IEnumerator loadButtonCover(string curl) 
	{
		WWW mCoverButton = new WWW(curl);
		while (!mCoverButton.isDone) {
			yield return null;
		}
		
		// just copy to 2d buttonTexture
		buttonTexture = mCoverButton.texture;
		mIsLoadingTargetButton = false;
		mIsShowingTargetButton = true;
	}

	// remove child
	void removeChild()
	{
		if (mBundleInstance != null)
		{
			// Destroying the instance and clearing mAttached lets the next loaded bundle be
			// attached again.
			Destroy(mBundleInstance);
			mAttached = false;
		}
	}
	/// <summary>
	/// The shared failure path for every content kind, not only 3D: it resets state, hides
	/// everything and asks for a rescan.
	/// </summary>
	void Error3d()
	{
		rescan = true;
		TargetDeleted();
		HideObject();
		removeChild();
	}
	private IEnumerator loadAddressBookPicture(string url)
	{
		mIconTarget = new WWW(url);
		while (!mIconTarget.isDone) {
           	yield return null;
         }
		 
		// Raw bytes of the icon, passed as the contact photo by the addressbook tap in Update.
		photo = mIconTarget.bytes;
	}
	private IEnumerator ResetBoolean(float secs) {
	       yield return new WaitForSeconds(secs);
	       showingMessage = false;
	   }
	/// <summary>
	/// Runs when the save-contact dialog is closed; showingMessage stays true for 3 more seconds to
	/// absorb the tap that closed it.
	/// </summary>
	private void CLoseMessage()
	{
		StartCoroutine(ResetBoolean(3));
	}
	
	private bool checkHit(RaycastHit h, string tag){
		// Only the direct children of the hit collider's transform are checked; the collider
		// itself and deeper descendants are ignored.
		int childCount = h.collider.transform.childCount;
		
		for (int i = 0; i < childCount; i++)
		{
			if (h.collider.transform.GetChild(i).tag.Equals(tag))
			{
				return true;
			}
		}
		return false;
		
	}
	private void PauseOtherVideos(VideoPlaybackBehaviour currentVideo)
    {
        // Searches the whole scene, so only one video plays at a time.
        VideoPlaybackBehaviour[] videos = (VideoPlaybackBehaviour[])FindObjectsOfType(typeof(VideoPlaybackBehaviour));
    
        foreach (VideoPlaybackBehaviour video in videos)
        {
            // Pause any videos that aren't the current video, and are playing
            if (video != currentVideo && video.CurrentState == VideoPlayerHelper.MediaState.PLAYING)
            {
                video.VideoPlayer.Pause();
            }
        }
    }
	
	private string GetTheDeviceID()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		// Reads the ID through the Android TelephonyManager obtained from the "phone" system
		// service.
		AndroidJavaObject telephonyManager = activity.Call<AndroidJavaObject>("getSystemService", "phone");
		
		return telephonyManager.Call <string>("getDeviceId");
	}
}
