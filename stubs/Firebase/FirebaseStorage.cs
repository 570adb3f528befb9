// Stands in for Firebase Cloud Storage (Firebase.Storage): the stored files are kept in a local
// folder (FirebaseStorage.StorageFolder) and their download URLs are file:// URLs.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Firebase.Storage;

public class FirebaseStorage
{
    public static FirebaseStorage DefaultInstance { get; } = new FirebaseStorage();
    /// <summary>The folder holding the files. The default's name carries "firebasestorage", the
    /// mark by which UploadButton knows a stored file's URL.</summary>
    public static string StorageFolder { get; set; } = Path.Combine(Path.GetTempPath(), "firebasestorage");

    public StorageReference RootReference => new StorageReference("");
    public StorageReference GetReference(string path) => RootReference.Child(path);
}

public class StorageReference
{
    internal StorageReference(string path) => Path = path;
    /// <summary>The path in the store, such as "images/a.jpg".</summary>
    public string Path { get; }
    string FilePath => System.IO.Path.Combine(FirebaseStorage.StorageFolder, Path);

    public StorageReference Child(string path) =>
        new StorageReference(string.Join("/", (Path + "/" + path).Split('/', StringSplitOptions.RemoveEmptyEntries)));

    public Task PutBytesAsync(byte[] bytes) => Do(() => Put(f => File.WriteAllBytes(f, bytes)));
    public Task PutFileAsync(string localPath) => Do(() => Put(f => File.Copy(localPath, f, true)));
    public Task<Uri> GetDownloadUrlAsync() => Do(() => new Uri(Existing()));
    public Task DeleteAsync() => Do(() => { File.Delete(Existing()); return true; });

    bool Put(Action<string> write)
    {
        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(FilePath));
        write(FilePath);
        return true;
    }
    string Existing() => File.Exists(FilePath) ? FilePath : throw new FileNotFoundException("No object at " + Path, Path);
    static Task<T> Do<T>(Func<T> f)
    {
        try { return Task.FromResult(f()); }
        catch (Exception e) { return Task.FromException<T>(e); }
    }
}
