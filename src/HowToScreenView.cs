/*
 * Draws the how-to screen from state that its owner hands over through the setters. While loading
 * it shows only the background and spinner, each centred. Otherwise it shows the current slide's
 * picture and description, a close button that loads the main menu and a more button that opens
 * the slide's link in a new web view. Nothing is drawn when UpdateUI gets false or there are no
 * images.
 */
using UnityEngine;
using System.Collections;

public class HowToScreenView {
	
	private Texture mLoadingSpinner;
	private Texture mLoadingBackground;
	private GUIStyle mBtnClose;
	private GUIStyle mBtnMore;
	private ArrayList mImages;
	private bool mIsLoading;
	private int mCurrentSlide;
	
	public void LoadView() {
		mCurrentSlide = 0;
	}
	public void setLoadingSpinner(Texture spinner) {
		mLoadingSpinner = spinner;
	}
	public void setLoadingBackground(Texture background) {
		mLoadingBackground = background;
	}
	public void setBtnCLose(GUIStyle style) {
		mBtnClose = style;
	}
	public void setBtnMore(GUIStyle style) {
		mBtnMore = style;
	}
	public void setImages(ArrayList images) {
		mImages = images;
	}
	public void setIsLoading(bool loading) {
		mIsLoading = loading;
	}
	public void setCurrentSlide(int slide) {
		mCurrentSlide = slide;
	}
	
	public void UpdateUI(bool tf) {
		if (!tf) {
			return;
		}
		if (mIsLoading) {
			GUI.DrawTexture(Centered(mLoadingBackground), mLoadingBackground);
			GUI.DrawTexture(Centered(mLoadingSpinner), mLoadingSpinner);
			return;
		}
		if (mImages == null || mImages.Count == 0) {
			return;
		}
		// mImages holds ImageAdsType items, and mCurrentSlide must be a valid index into it.
		ImageAdsType slide = (ImageAdsType)mImages[mCurrentSlide];
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height - 200), slide.ImageTexture);
		GUI.Label(new Rect(20, Screen.height - 190, Screen.width - 40, 100), slide.Description);
		if (GUI.Button(new Rect(Screen.width - 70, 10, 60, 60), "", mBtnClose)) {
			Application.LoadLevel("Apps-MainMenu");
		}
		if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height - 80, 200, 60), "", mBtnMore)) {
			UniWebView webView = new GameObject("WebViewObject").AddComponent<UniWebView>();
			webView.insets = new UniWebViewEdgeInsets(10, 10, 10, 10);
			webView.url = slide.TargetUrl;
			webView.Load();
			webView.Show();
		}
	}
	
	private Rect Centered(Texture texture) {
		// A 64x64 spinner on a 480x800 screen lands at 208,368.
		return new Rect((Screen.width - texture.width) / 2f, (Screen.height - texture.height) / 2f, texture.width, texture.height);
	}
}
