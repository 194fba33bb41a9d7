/*
 * A first mouse-up leaves a tap pending; a second one within 0.3 s fires DoubleTapped, and
 * otherwise SingleTapped fires at the first poll 0.3 s or more after it, so a single tap is always
 * reported late. Escape pressed in the frame fires BackButtonTapped.
 */
using System;
using UnityEngine;

// Turns the player's taps and back key into events; AppLauncher polls it once a frame.
public class InputController {
	
	public static event Action SingleTapped;
	public static event Action DoubleTapped;
	public static event Action BackButtonTapped;
	
	private const float DOUBLE_TAP_SECONDS = 0.3f;
	private static bool mTapPending;
	private static float mLastTapTime;
	
	public static void UpdateInput() {
		if (Input.GetMouseButtonUp(0)) {
			if (mTapPending && Time.time - mLastTapTime < DOUBLE_TAP_SECONDS) {
				mTapPending = false;
				if (DoubleTapped != null) DoubleTapped();
			} else {
				mTapPending = true;
				mLastTapTime = Time.time;
			}
		} else if (mTapPending && Time.time - mLastTapTime >= DOUBLE_TAP_SECONDS) {
			mTapPending = false;
			if (SingleTapped != null) SingleTapped();
		}
		if (Input.GetKeyDown(KeyCode.Escape) && BackButtonTapped != null) {
			BackButtonTapped();
		}
	}
}
