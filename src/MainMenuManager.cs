/*
 * Runs the main menu scene: Start builds a MainMenuScreenView with the Android portrait background
 * and hooks its two button events to scene loads, OnGUI redraws it, and Escape quits the
 * application.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour {

	private MainMenuScreenView mMainView;
	private InputController mInputController;
	
	// Handle to I-Panel images
	//---------------------
	public Texture mAndroidPotrait;
	
	public Texture mPotraitTextureIPhone5;
	public Texture mPotraitTextureIPhone;
	public Texture mPotraitTextureIPad;
	// Use this for initialization
	void Start () {
		mMainView = new MainMenuScreenView();
		mMainView.OnMainMenuButtonTapped += OnMainMenuButtonTapped;
		mMainView.OnHowToButtonTapped += OnHowToButtonTapped;
		mMainView.setBackground(mAndroidPotrait);
		mMainView.LoadView();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) 
		{
			Application.Quit(); 
		}
	}
	
	void OnGUI() {
		mMainView.UpdateUI(true);
	}
	private void OnMainMenuButtonTapped()
	{
		// The main menu button opens the loading scene, while the how-to button opens the Rss
		// scene.
		Application.LoadLevel("Apps-LoadingScene");
	}
	
	private void OnHowToButtonTapped()
	{
		Application.LoadLevel("Apps-Rss");
	}
}
