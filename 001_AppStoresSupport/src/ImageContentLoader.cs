using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Downloads the images of each ImagesContent from its URLs into its combinedImages, in URL order.
/// GameManager keeps the loading screen up while downloads are pending.
/// </summary>
public class ImageContentLoader : MonoBehaviour
{
    public static ImageContentLoader Instance;

    // The download running for each content that still waits for images.
    private Dictionary<ImagesContent, Coroutine> downloads = new Dictionary<ImagesContent, Coroutine>();
    private List<Texture2D> loadedImages = new List<Texture2D>();

    /// <summary>
    /// The number of contents whose downloads are still pending.
    /// </summary>
    public int ImagesContentsCount
    {
        get { return downloads.Count; }
    }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Starts downloading the content's URLs; a download already running for it is dropped, since
    /// its URLs have changed.
    /// </summary>
    public void RegisterImageContent(ImagesContent content)
    {
        Coroutine running;
        if (downloads.TryGetValue(content, out running))
        {
            StopCoroutine(running);
            downloads.Remove(content);
        }
        List<string> urls = content.ImagesUrls.Where(url => !StringUtilities.IsNullOrEmpty(url)).ToList();
        if (urls.Count > 0)
        {
            downloads[content] = StartCoroutine(Download(content, urls));
        }
    }

    private IEnumerator Download(ImagesContent content, List<string> urls)
    {
        foreach (string url in urls)
        {
            WWW www = new WWW(url);
            yield return www;
            Texture2D texture = www.error == null ? www.texture : null;
            if (texture != null)
            {
                content.combinedImages.Add(texture);
                loadedImages.Add(texture);
            }
            else
            {
                Debug.LogWarning("Image not loaded from " + url + ": " + www.error);
            }
        }
        downloads.Remove(content);
    }

    /// <summary>
    /// Stops every download and frees the downloaded images, before another scene loads.
    /// </summary>
    public void ClearAllContent()
    {
        StopAllCoroutines();
        downloads.Clear();
        foreach (Texture2D image in loadedImages)
        {
            Destroy(image);
        }
        loadedImages.Clear();
    }
}
