using System.IO;
using UnityEngine;

/// <summary>
/// Turns a picked or taken image file into JPG bytes and raises OnPipelineCompleted with them; a
/// file that is not an image raises nothing.
/// </summary>
public class ImagePipeline : Singleton<ImagePipeline>
{
    private const int jpgQuality = 75;

    public delegate void PipelineCompleted(byte[] image);
    public static event PipelineCompleted OnPipelineCompleted;

    public void StartImagePipeline(string path)
    {
        Texture2D texture = new Texture2D(2, 2);
        if (!File.Exists(path) || !texture.LoadImage(File.ReadAllBytes(path)))
        {
            Debug.LogError("Not an image: " + path);
            Destroy(texture);
            return;
        }
        byte[] jpg = texture.EncodeToJPG(jpgQuality);
        Destroy(texture);
        OnPipelineCompleted?.Invoke(jpg);
    }
}
