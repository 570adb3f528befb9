// Stand-in for Universal Media Player's player component: plain state (path, prepared, playing,
// loop, volume, time, position, the objects it would render to) and the playing/paused events.
// No media is decoded, so the length stays 0 and time moves only when set.
using System;
using UnityEngine;

public class UniversalMediaPlayer : MonoBehaviour
{
    public class PlayerEventManager
    {
        public event Action PlayerPlayingListener, PlayerPausedListener;
        internal void Playing() => PlayerPlayingListener?.Invoke();
        internal void Paused() => PlayerPausedListener?.Invoke();
    }

    public PlayerEventManager EventManager { get; } = new PlayerEventManager();
    public GameObject[] RenderingObjects { get; set; } = new GameObject[0];
    public string Path { get; set; } = "";
    public bool Loop { get; set; }
    public float Volume { get; set; } = 100f;
    public long Time { get; set; }
    public long Length { get; }
    public float Position { get; set; }
    public bool IsReady { get; private set; }
    public bool IsPlaying { get; private set; }

    public void Prepare() => IsReady = !string.IsNullOrEmpty(Path);

    public void Play()
    {
        IsReady = true;
        IsPlaying = true;
        EventManager.Playing();
    }

    public void Pause()
    {
        IsPlaying = false;
        EventManager.Paused();
    }

    public void Stop()
    {
        IsPlaying = IsReady = false;
        Time = 0;
        Position = 0f;
    }
}

/// <summary>Universal Media Player's description of a video found on a hosting site (parsers fill it).</summary>
public class VideoHostingInfo { }
