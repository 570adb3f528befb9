using System.Collections;

/// <summary>
/// Interface for external video sources used by UniversalMediaPlayer.
/// </summary>
interface IVideoHosting
{
    string GetVideoParserName();
    string [] GetVideoParserSignatures();
    bool TryNormalizeUrl(string url, out string normalizedUrl);

    /// <summary>
    /// Coroutines: results arrive through doneAction or errorAction rather than a return value.
    /// </summary>
    IEnumerator Parse(string url, System.Action<string, VideoHostingInfo []> doneAction, System.Action<string> errorAction);
    IEnumerator DecryptDownloadUrl(VideoHostingInfo videoInfo, System.Action<VideoHostingInfo> completeCallback);
}
