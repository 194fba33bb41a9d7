using UnityEngine;
using Vuforia;

// Hands the target that the camera recognises to ContentManager, then takes no new one until it asks to rescan.
public class CloudRecoEventHandler : MonoBehaviour, ICloudRecoEventHandler {
	
	private ContentManager mContentManager;
	private bool mTargetTaken;
	
	void Start() {
		mContentManager = GetComponent<ContentManager>();
		GetComponent<CloudRecoBehaviour>().RegisterEventHandler(this);
	}
	
	public void OnNewSearchResult(TargetFinder.TargetSearchResult targetSearchResult) {
		if (mTargetTaken && !mContentManager.rescan) {
			return;
		}
		mTargetTaken = true;
		mContentManager.TargetCreated(targetSearchResult.UniqueTargetId);
	}
}
