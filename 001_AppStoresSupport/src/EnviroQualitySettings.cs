/*
 * Serializable quality options: cloud toggle, particle emission scale, update interval.
 */
using UnityEngine;

[System.Serializable]
public class EnviroQualitySettings
{
	public bool RenderClouds;

	/// <summary>
	/// Inspector slider keeps the scale between 0 and 1.
	/// </summary>
	[Range(0f,1f)]
	public float GlobalParticleEmissionRates = 1f;
	public float UpdateInterval = 0.5f;
}
