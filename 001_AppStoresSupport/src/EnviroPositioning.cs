/*
 * Serializable pair of a fixed-height flag and a sky height value.
 */
using UnityEngine;

[System.Serializable]
public class EnviroPositioning
{
	public bool FixedHeight;
	public float fixedSkyHeight;
}
