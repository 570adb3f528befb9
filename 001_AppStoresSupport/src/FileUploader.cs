using System;
using System.IO;
using System.Threading.Tasks;
using Firebase.Extensions;
using Firebase.Storage;
using UnityEngine;

/// <summary>
/// Stores uploaded media in Firebase Storage, images under images/ and videos under videos/, and
/// gives back their download URLs.
/// </summary>
public class FileUploader : Singleton<FileUploader>
{
    /// <summary>
    /// Uploads image bytes as a new file; onUploaded gets its URL, or null when the upload fails.
    /// </summary>
    public void Upload(byte[] bytes, string extension, Action<string> onUploaded)
    {
        StorageReference file = NewFile(MEDIA_TYPE.IMAGE, extension);
        Finish(file, file.PutBytesAsync(bytes), onUploaded);
    }

    /// <summary>
    /// Uploads the video file at path as a new file; onUploaded gets its URL, or null on failure.
    /// </summary>
    public void Upload(string path, string extension, Action<string> onUploaded)
    {
        StorageReference file = NewFile(MEDIA_TYPE.VIDEO, extension);
        Finish(file, file.PutFileAsync(path), onUploaded);
    }

    /// <summary>
    /// Deletes the stored file that a download URL of this media type names.
    /// </summary>
    public void Delete(MEDIA_TYPE mediaType, string url)
    {
        string name = Path.GetFileName(new Uri(url).LocalPath);
        Folder(mediaType).Child(name).DeleteAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
                Debug.LogWarning("Not deleted: " + url + ": " + task.Exception.InnerException.Message);
            }
        });
    }

    private static StorageReference Folder(MEDIA_TYPE mediaType)
    {
        return FirebaseStorage.DefaultInstance.GetReference(mediaType == MEDIA_TYPE.IMAGE ? "images" : "videos");
    }

    private static StorageReference NewFile(MEDIA_TYPE mediaType, string extension)
    {
        return Folder(mediaType).Child(Guid.NewGuid().ToString("N") + "." + extension);
    }

    private static void Finish(StorageReference file, Task upload, Action<string> onUploaded)
    {
        upload.ContinueWithOnMainThread(task =>
        {
            if (task.IsFaulted)
            {
                Debug.LogError("Upload failed: " + task.Exception.InnerException.Message);
                onUploaded(null);
                return;
            }
            file.GetDownloadUrlAsync().ContinueWithOnMainThread(urlTask =>
            {
                onUploaded(urlTask.IsFaulted ? null : urlTask.Result.AbsoluteUri);
            });
        });
    }
}
