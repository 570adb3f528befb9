/*
 * Serializable season settings: an enable flag, the current and last season, and each season's
 * length in days.
 */
using UnityEngine;
[System.Serializable]
public class SeasonVariables
{
		public bool calcSeasons = false;
	    public enum Seasons {Spring, Summer, Autumn, Winter};
	    public Seasons currentSeasons = Seasons.Spring;
			/// <summary>
			/// Kept out of the inspector.
			/// </summary>
			[HideInInspector]
	    public Seasons lastSeason;
	    /// <summary>
	    /// Defaults add up to 90 + 93 + 92 + 90 = 365 days.
	    /// </summary>
	    public float SpringInDays = 90;
	    public float SummerInDays = 93;
	    public float AutumnInDays = 92;
	    public float WinterInDays = 90;
}
