/*
 * init must run before the first OnGUI: it stores the icons and creates and loads the
 * VideoPlayerHelper that CurrentState and OnDestroy read. Each OnGUI picks an icon from the
 * player's state: busy when not ready, error on an error, none while playing, and play otherwise.
 * It draws that icon 96 pixels square in the screen's middle while the object's renderer is
 * enabled.
 */
using UnityEngine;

// Plays a target's video on the object that it is added to, with an icon for the player's state.
public class VideoPlaybackBehaviour : MonoBehaviour {
	
	public bool AutoPlay;
	private Texture mPlayTexture;
	private Texture mBusyTexture;
	private Texture mErrorTexture;
	
	public VideoPlayerHelper VideoPlayer { get; private set; }
	
	public VideoPlayerHelper.MediaState CurrentState {
		get { return VideoPlayer.GetStatus(); }
	}
	
	public void init(string path, bool autoPlay, Texture play, Texture busy, Texture error) {
		AutoPlay = autoPlay;
		mPlayTexture = play;
		mBusyTexture = busy;
		mErrorTexture = error;
		VideoPlayer = new VideoPlayerHelper();
		VideoPlayer.Load(path);
	}
	
	void OnGUI() {
		Texture icon = mPlayTexture;
		if (CurrentState == VideoPlayerHelper.MediaState.PLAYING) {
			icon = null;
		} else if (CurrentState == VideoPlayerHelper.MediaState.NOT_READY) {
			icon = mBusyTexture;
		} else if (CurrentState == VideoPlayerHelper.MediaState.ERROR) {
			icon = mErrorTexture;
		}
		if (icon != null && renderer.enabled) {
			// On a 480x800 screen the icon's corner is at 192,352.
			GUI.DrawTexture(new Rect(Screen.width / 2 - 48, Screen.height / 2 - 48, 96, 96), icon);
		}
	}
	
	void OnDestroy() {
		VideoPlayer.Stop();
	}
}
