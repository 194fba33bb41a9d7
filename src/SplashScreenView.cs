/*
 * Loads the splash picture in LoadView, drops it in UnLoadView, and draws it full-screen only
 * while it is loaded and UpdateUI gets true.
 */
using UnityEngine;

public class SplashScreenView {
	
	private Texture mSplashTexture;
	
	public void LoadView() {
		mSplashTexture = Resources.Load("UserInterface/splash_screen") as Texture;
	}
	
	public void UnLoadView() {
		mSplashTexture = null;
	}
	
	public void UpdateUI(bool tf) {
		if (tf && mSplashTexture != null) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mSplashTexture);
		}
	}
}
