using UnityEngine;

/// <summary>
/// Raises OnImageRecorded with the path of a picture taken with the camera; no picture raises
/// nothing.
/// </summary>
public class ImageRecorder : Singleton<ImageRecorder>
{
    // The longest side, in pixels, of a picture taken.
    private const int maxPictureSize = 1024;

    public delegate void ImageRecorded(string path);
    public static event ImageRecorded OnImageRecorded;

    public void StartImageRecording()
    {
        NativeCamera.Permission permission = NativeCamera.TakePicture((path) =>
        {
            DoneRecordingImage(path);
        }, maxPictureSize);

        // Without permission, it asks for it and treats this attempt as nothing taken.
        if (permission != NativeCamera.Permission.Granted)
        {
            NativeCamera.RequestPermission();
            DoneRecordingImage(string.Empty);
        }
    }

    private void DoneRecordingImage(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            Debug.Log("Nothing is recorded");
            return;
        }
        OnImageRecorded?.Invoke(path);
    }
}
