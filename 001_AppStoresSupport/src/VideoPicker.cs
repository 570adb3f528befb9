/*
 * Opens the device gallery for a single video and raises the static OnVideoPick event with the
 * chosen path.
 */
using UnityEngine;
using Crosstales.FB;

public class VideoPicker : Singleton<VideoPicker>
{
    public delegate void VideoPicked(string path);
    public static event VideoPicked OnVideoPick;

    public void StartVideoSelection()
    {
        SelectSingleVideoMobile();
    }
    
    private void SelectSingleVideoStandalone()
    {
        var extensions = new[] {
        new ExtensionFilter("Video Files", "mp4", "3gp", "avi", "flv", "swf", "m4v", "mkv", "ogg", "mov", "qt", "webm", "wmv"),
        };

        var path = FileBrowser.OpenSingleFile("Select an image", string.Empty, extensions);
        DoneSelectingVideo(path);
    }

    private void SelectSingleVideoMobile()
    {
        NativeGallery.Permission permission = NativeGallery.GetVideoFromGallery((path) =>
        {
            DoneSelectingVideo(path);
        }, "Select an Image", "video/*");

        // Without permission, it asks for permission and reports an empty path, which raises no
        // event, so the user must start the selection again.
        if (permission != NativeGallery.Permission.Granted)
        {
            NativeGallery.RequestPermission();
            DoneSelectingVideo(string.Empty);
        }
    }

    private void DoneSelectingVideo(string path)
    {
        // Null or empty paths are logged and dropped, so subscribers only ever receive a non-empty
        // path.
        if (string.IsNullOrEmpty(path))
        {
            Debug.Log("Nothing is picked");
            return;
        }
        OnVideoPick?.Invoke(path);
    }
}
