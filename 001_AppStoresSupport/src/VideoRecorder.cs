/*
 * Starts a native camera video capture and raises OnVideoRecorded with the file path, or logs
 * instead when the path is empty.
 */
using UnityEngine;

public class VideoRecorder : Singleton<VideoRecorder> {
	public delegate void VideoRecorded(string path);
	public static event VideoRecorded OnVideoRecorded;

	public void StartVideoRecording() {
		RecordSingleVideoMobile();
	}

	private void RecordSingleVideoMobile() {
		NativeCamera.Permission permission = NativeCamera.RecordVideo((path) => {
			DoneRecordingVideo(path);
		});
		if (permission != NativeCamera.Permission.Granted) {
			NativeCamera.RequestPermission();
			// An empty path takes the log-and-return branch in DoneRecordingVideo, so subscribers
			// are not notified.
			DoneRecordingVideo(string.Empty);
		}
	}

	private void DoneRecordingVideo(string path) {
		if (string.IsNullOrEmpty(path)) {
			Debug.Log("Nothing is recorded");
			return;
		}
		if (OnVideoRecorded != null) {
			OnVideoRecorded(path);
		}
	}
}
