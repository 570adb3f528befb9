// Stand-in for the NativeGallery and NativeCamera plugins: permission is granted, and the picker or
// camera answers at once with the path that the example names in NextPath (null: the user cancels).
public static class NativeGallery
{
    public enum Permission { Denied = 0, Granted = 1, ShouldAsk = 2 }
    public delegate void MediaPickCallback(string path);

    /// <summary>The path that the next pick answers with; null means cancelled.</summary>
    public static string NextPath;

    public static Permission RequestPermission() => Permission.Granted;
    public static Permission GetImageFromGallery(MediaPickCallback callback, string title = "", string mime = "image/*") => Pick(callback);
    public static Permission GetVideoFromGallery(MediaPickCallback callback, string title = "", string mime = "video/*") => Pick(callback);

    static Permission Pick(MediaPickCallback callback)
    {
        callback?.Invoke(NextPath);
        return Permission.Granted;
    }
}

public static class NativeCamera
{
    public enum Permission { Denied = 0, Granted = 1, ShouldAsk = 2 }
    public delegate void CameraCallback(string path);

    /// <summary>The path of the next photo or video taken; null means cancelled.</summary>
    public static string NextPath;

    public static Permission RequestPermission() => Permission.Granted;
    public static Permission TakePicture(CameraCallback callback, int maxSize = -1) => Take(callback);
    public static Permission RecordVideo(CameraCallback callback, int quality = -1, int maxDuration = 0, long maxSizeBytes = 0L) => Take(callback);

    static Permission Take(CameraCallback callback)
    {
        callback?.Invoke(NextPath);
        return Permission.Granted;
    }
}
