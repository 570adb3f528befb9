/*
 * Writes a video's position, or position and total length, into a Text as mm:ss; VideoPlayerPanel
 * calls UpdateTimerWithTotal every frame while its video plays.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoTimer : MonoBehaviour {
    [SerializeField]
    Text timeText;

    float timer;
    float totalAppearanceTime;

    public void UpdateTimer(long playerTime) {

        timeText.text = ConvertMillisecondsToClockTime(playerTime);

    }

    public void UpdateTimerWithTotal(long playerTime, long totalTime) {

        timeText.text = ConvertMillisecondsToClockTime(playerTime) + "/" + ConvertMillisecondsToClockTime(totalTime);

    }

    string ConvertMillisecondsToClockTime(long time) {
        // Integer division drops the milliseconds before the float conversion, so 125400 becomes
        // 125 seconds, shown as 02:05; from 100 minutes up the minutes take three digits.
        float totalSeconds = time / 1000;

        float minutes = Mathf.Floor(totalSeconds / 60);
        float seconds = Mathf.RoundToInt(totalSeconds % 60);

        string minutesStr = minutes.ToString();
        string secondsStr = seconds.ToString();

        if (minutes < 10) {
            minutesStr = "0" + minutes.ToString();
        }

        if (seconds < 10) {
            secondsStr = "0" + Mathf.RoundToInt(seconds).ToString();
        }

        return (minutesStr + ":" + secondsStr);
    }

    void Hide() {
        timeText.text = string.Empty;
    }
}
