using System;
using UnityEngine;
using Vuforia;

// The AR view's options menu, and the camera calls that it makes.
public class UIEventHandler : MonoBehaviour {
	
	public event Action CloseView;
	private bool mFlash;
	
	// Hands the options to the camera.
	public void Bind() {
		CameraDevice.Instance.SetFlashTorchMode(mFlash);
	}
	
	public void UpdateView(bool tf) {
		if (!tf) {
			return;
		}
		GUI.Label(new Rect(40, 200, Screen.width - 80, 60), "Options");
		bool flash = GUI.Toggle(new Rect(40, 280, Screen.width - 80, 60), mFlash, "Flash");
		if (flash != mFlash) {
			mFlash = flash;
			Bind();
		}
		if (GUI.Button(new Rect(40, 380, Screen.width - 80, 80), "Close") && CloseView != null) {
			CloseView();
		}
	}
	
	// The app is paused: the options go back to their defaults.
	public void SetToDefault(bool tf) {
		if (tf) {
			mFlash = false;
			Bind();
		}
	}
	
	public void TriggerAutoFocus() {
		CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
	}
}
