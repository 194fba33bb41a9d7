/*
 * Shows the splash view, redrawn in OnGUI, and after a two-second coroutine wait loads the main
 * menu scene.
 */
using UnityEngine;
using System.Collections;

public class SplashManager : MonoBehaviour {
	
	private SplashScreenView mSplashView;
	
	// Use this for initialization
	void Start () {
		mSplashView = new SplashScreenView();
		mSplashView.LoadView();
		StartCoroutine(LoadMainPageAfter(2.0f));
	}
	
	void OnGUI() {
		mSplashView.UpdateUI(true);
	}
	
	IEnumerator LoadMainPageAfter(float secs)
	{
		yield return new WaitForSeconds(secs);
		Application.LoadLevel("Apps-MainMenu");
	}
}
