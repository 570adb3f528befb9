using UnityEngine;

/// <summary>
/// Raises OnImagePick with the path of the image chosen from the gallery; nothing chosen raises
/// nothing.
/// </summary>
public class ImagePicker : Singleton<ImagePicker>
{
    public delegate void ImagePicked(string path);
    public static event ImagePicked OnImagePick;

    public void StartImageSelection()
    {
        NativeGallery.Permission permission = NativeGallery.GetImageFromGallery((path) =>
        {
            DoneSelectingImage(path);
        }, "Select an Image", "image/*");

        // Without permission, it asks for it and treats this attempt as nothing picked.
        if (permission != NativeGallery.Permission.Granted)
        {
            NativeGallery.RequestPermission();
            DoneSelectingImage(string.Empty);
        }
    }

    private void DoneSelectingImage(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            Debug.Log("Nothing is picked");
            return;
        }
        OnImagePick?.Invoke(path);
    }
}
