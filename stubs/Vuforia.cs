// Stand-in for Vuforia, the camera's recognition and tracking (a device and its SDK): the trackable's status
// and the cloud recognition's results are raised by the host; the camera's calls are printed.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

		Status mStatus = Status.NOT_FOUND;
		readonly List<ITrackableEventHandler> mHandlers = new List<ITrackableEventHandler>();

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { mHandlers.Add(handler); }

		/// <summary>The camera finds the target or loses it.</summary>
		public void OnTrackerUpdate(Status newStatus)
		{
			Status previous = mStatus;
			mStatus = newStatus;
			foreach (ITrackableEventHandler handler in mHandlers.ToArray()) handler.OnTrackableStateChanged(previous, newStatus);
		}
	}

	public interface ICloudRecoEventHandler
	{
		void OnNewSearchResult(TargetFinder.TargetSearchResult targetSearchResult);
	}

	public class TargetFinder
	{
		public struct TargetSearchResult
		{
			public string UniqueTargetId;
		}
	}

	public class CloudRecoBehaviour : MonoBehaviour
	{
		readonly List<ICloudRecoEventHandler> mHandlers = new List<ICloudRecoEventHandler>();

		public void RegisterEventHandler(ICloudRecoEventHandler handler) { mHandlers.Add(handler); }

		/// <summary>The cloud database recognises the target with this id.</summary>
		public void Recognise(string uniqueTargetId)
		{
			foreach (ICloudRecoEventHandler handler in mHandlers.ToArray())
			{
				handler.OnNewSearchResult(new TargetFinder.TargetSearchResult { UniqueTargetId = uniqueTargetId });
			}
		}
	}

	public class CameraDevice
	{
		public enum FocusMode { FOCUS_MODE_TRIGGERAUTO }

		public static readonly CameraDevice Instance = new CameraDevice();

		public bool SetFocusMode(FocusMode mode)
		{
			Engine.Report("camera focus " + mode);
			return true;
		}

		public bool SetFlashTorchMode(bool on)
		{
			Engine.Report("camera flash " + (on ? "on" : "off"));
			return true;
		}
	}
}
