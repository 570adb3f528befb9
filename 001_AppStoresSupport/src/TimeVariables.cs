/*
 * Serializable location and clock settings: latitude and longitude, hour, day and year counters, a
 * progress flag and a day length.
 */
using UnityEngine;

[System.Serializable]
public class TimeVariables
{
		[Header("Location")]
		public float Latitude;
		public float Longitude;

		[Header("Date and Time")]
		public bool ProgressTime = true;
		public float Hours = 12.0f;
		public float Days = 1;
		public float Years = 1;
		public float DayLengthInMinutes = 30.0f;
		/// <summary>
		/// Both thresholds use 0 to 24 inspector sliders, defaulting to 18 and 5.
		/// </summary>
		[Range(0f, 24f)]public float NightTimeInHours = 18.0f;
		[Range(0f, 24f)]public float MorningTimeInHours = 5.0f;
}
