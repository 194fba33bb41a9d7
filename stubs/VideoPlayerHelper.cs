// Stand-in for VideoPlayerHelper, the phone's native video player (a device): it keeps the state and the
// position by the game's clock and prints play, pause and stop.
using System;
using UnityEngine;

public class VideoPlayerHelper
{
	public enum MediaState { REACHED_END, PAUSED, STOPPED, PLAYING, READY, NOT_READY, ERROR }

	string mFilename;
	MediaState mState = MediaState.NOT_READY;
	float mPosition;
	float mStartTime;

	public bool Load(string filename)
	{
		mFilename = filename;
		mState = string.IsNullOrEmpty(filename) ? MediaState.ERROR : MediaState.READY;
		return mState == MediaState.READY;
	}

	public MediaState GetStatus() { return mState; }
	public bool IsPlayableOnTexture() { return mState != MediaState.ERROR && mState != MediaState.NOT_READY; }
	public float GetCurrentPosition() { return mState == MediaState.PLAYING ? mPosition + Time.time - mStartTime : mPosition; }

	public bool Play(bool fullScreen, float seekPosition)
	{
		mPosition = seekPosition;
		mStartTime = Time.time;
		mState = MediaState.PLAYING;
		Engine.Report(FormattableString.Invariant($"video play {mFilename} at {seekPosition:0.##}"));
		return true;
	}

	public bool Pause()
	{
		mPosition = GetCurrentPosition();
		mState = MediaState.PAUSED;
		Engine.Report(FormattableString.Invariant($"video pause {mFilename} at {mPosition:0.##}"));
		return true;
	}

	public bool Stop()
	{
		mPosition = 0;
		mState = MediaState.STOPPED;
		Engine.Report("video stop " + mFilename);
		return true;
	}
}
