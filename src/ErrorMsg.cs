/*
 * Builds the box as a game object of its own: New attaches the component and stores the title,
 * message and callback, and each OnGUI draws them around the screen's middle. On OK the object is
 * destroyed before onClose runs.
 */
using System;
using UnityEngine;

// A message box; its button closes it and calls onClose.
public class ErrorMsg : MonoBehaviour {
	
	private string mTitle;
	private string mMessage;
	private Action mOnClose;
	
	public static ErrorMsg New(string title, string message, Action onClose) {
		ErrorMsg msg = new GameObject("ErrorMsg").AddComponent<ErrorMsg>();
		msg.mTitle = title;
		msg.mMessage = message;
		msg.mOnClose = onClose;
		return msg;
	}
	
	void OnGUI() {
		// On the 800-high screen the title's row starts at y 300, the message at 350 and the
		// button at 430.
		GUI.Label(new Rect(40, Screen.height / 2 - 100, Screen.width - 80, 40), mTitle);
		GUI.Label(new Rect(40, Screen.height / 2 - 50, Screen.width - 80, 60), mMessage);
		if (GUI.Button(new Rect(Screen.width / 2 - 60, Screen.height / 2 + 30, 120, 50), "OK")) {
			Destroy(gameObject);
			if (mOnClose != null) {
				mOnClose();
			}
		}
	}
}
