// Stands in for the Everyplay SDK: recording state, thumbnails into the target texture, uploads of the recorded video.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Everyplay {
	public delegate void ReadyForRecordingDelegate(bool enabled);
	public delegate void ThumbnailTextureReadyDelegate(Texture2D texture, bool portrait);
	public delegate void UploadDidCompleteDelegate(int videoId);

	public static event ReadyForRecordingDelegate ReadyForRecording;
	public static event ThumbnailTextureReadyDelegate ThumbnailTextureReady;
	public static event UploadDidCompleteDelegate UploadDidComplete;

	private static bool recording;
	private static bool paused;
	private static Texture2D thumbnailTarget;
	/// <summary>Id of the last recorded video not yet uploaded, 0 when there is none.</summary>
	private static int recordedVideo;
	private static int lastVideoId;

	/// <summary>The metadata set for the last recording.</summary>
	public static Dictionary<string, object> Metadata { get; private set; }

	static Everyplay() {
		// The host's reset drops the last game's recording, video and listeners.
		EngineHost.OnReset += () => {
			recording = paused = false;
			thumbnailTarget = null;
			recordedVideo = 0;
			Metadata = null;
			ReadyForRecording = null;
			ThumbnailTextureReady = null;
			UploadDidComplete = null;
		};
	}

	public static bool IsSupported() {
		return true;
	}

	public static void Initialize() {
		if (ReadyForRecording != null) {
			ReadyForRecording(true);
		}
	}

	public static void StartRecording() {
		Debug.Log("Everyplay: recording started");
		recording = true;
		paused = false;
	}

	public static void StopRecording() {
		Debug.Log("Everyplay: recording stopped");
		if (recording) {
			recordedVideo = ++lastVideoId;
		}
		recording = false;
		paused = false;
	}

	public static void PauseRecording() {
		Debug.Log("Everyplay: recording paused");
		paused = recording;
	}

	public static void ResumeRecording() {
		Debug.Log("Everyplay: recording resumed");
		paused = false;
	}

	/// <summary>True while a recording is open, paused or not.</summary>
	public static bool IsRecording() {
		return recording;
	}

	public static bool IsPaused() {
		return paused;
	}

	public static void SetMetadata(Dictionary<string, object> data) {
		Debug.Log("Everyplay: metadata " + string.Join(", ", data.Select(pair => pair.Key + " = " + pair.Value)));
		Metadata = data;
	}

	public static void SetThumbnailTargetTexture(Texture2D texture) {
		thumbnailTarget = texture;
	}

	/// <summary>Takes a thumbnail of the recording into the target texture.</summary>
	public static void TakeThumbnail() {
		if (recording && thumbnailTarget != null && ThumbnailTextureReady != null) {
			ThumbnailTextureReady(thumbnailTarget, false);
		}
	}

	/// <summary>The sharing modal uploads the recorded video, once.</summary>
	public static void ShowSharingModal() {
		if (recordedVideo == 0) {
			Debug.Log("Everyplay: sharing modal, no video to upload");
			return;
		}
		int videoId = recordedVideo;
		recordedVideo = 0;
		Debug.Log("Everyplay: uploaded video " + videoId);
		if (UploadDidComplete != null) {
			UploadDidComplete(videoId);
		}
	}

	public static void Show() {
		Debug.Log("Everyplay: showing the replays");
	}
}
