/*
 * Draws the main menu over a full-screen background and raises OnMainMenuButtonTapped for Scan or
 * OnHowToButtonTapped for How To. The owner sets a background, or LoadView loads the default,
 * before UpdateUI draws.
 */
using System;
using UnityEngine;

public class MainMenuScreenView {
	
	public event Action OnMainMenuButtonTapped;
	public event Action OnHowToButtonTapped;
	private Texture mBackground;
	
	public void setBackground(Texture background) {
		mBackground = background;
	}
	
	// Without a background of its own the view takes the default one.
	public void LoadView() {
		if (mBackground == null) {
			mBackground = Resources.Load("UserInterface/main_background") as Texture;
		}
	}
	
	public void UpdateUI(bool tf) {
		if (!tf) {
			return;
		}
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mBackground);
		if (GUI.Button(new Rect(90, 500, 300, 80), "Scan") && OnMainMenuButtonTapped != null) {
			OnMainMenuButtonTapped();
		}
		if (GUI.Button(new Rect(90, 600, 300, 80), "How To") && OnHowToButtonTapped != null) {
			OnHowToButtonTapped();
		}
	}
}
