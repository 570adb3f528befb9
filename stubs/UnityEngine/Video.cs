// Stand-in for Unity's UnityEngine.Video: VideoPlayer keeps its state and shows no picture.
// Prepare reads the url (a path, file:// or web address, through Networking's fetch) and raises
// prepareCompleted from a later frame's Update; the length comes from an MP4's "mvhd" header when
// there is one. While playing, time advances by Time.deltaTime and passing the length raises
// loopPointReached.
using System;
using System.Threading.Tasks;

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler prepareCompleted, loopPointReached;
        Task<(byte[] data, string error)> loading;
        bool prepared, playing, playWhenPrepared;
        double time, length;
        string address;

        public string url { get => address; set { if (value != address) Stop(); address = value; } }

        public void Prepare()
        {
            if (!prepared && loading == null) loading = Networking.Fetch.Start(address);
        }
        public void Play()
        {
            playWhenPrepared = true;
            if (prepared) playing = true; else Prepare();
        }
        public void Stop() { loading = null; prepared = playing = playWhenPrepared = false; time = 0; }

        void Update()
        {
            if (loading != null && loading.IsCompleted)
            {
                var (data, error) = loading.Result;
                loading = null;
                if (error != null) { Debug.LogError("VideoPlayer cannot play url " + address + ": " + error); return; }
                length = Mp4Length(data);
                prepared = true;
                prepareCompleted?.Invoke(this);
                if (playWhenPrepared) playing = true;
                return;
            }
            if (!playing) return;
            time += Time.deltaTime;
            if (length <= 0 || time < length) return;
            playing = false;
            loopPointReached?.Invoke(this);
        }

        static double Mp4Length(byte[] b)
        {
            ulong Read(int at, int n) { ulong v = 0; for (int k = 0; k < n; k++) v = v << 8 | b[at + k]; return v; }
            for (int i = 4; i + 36 < b.Length; i++)
                if (b[i] == 'm' && b[i + 1] == 'v' && b[i + 2] == 'h' && b[i + 3] == 'd')
                {
                    bool wide = b[i + 4] == 1;
                    int at = i + (wide ? 24 : 16);
                    double scale = Read(at, 4);
                    return scale > 0 ? Read(at + 4, wide ? 8 : 4) / scale : 0;
                }
            return 0;
        }
    }
}
