/*
 * Serializable data container holding a prefab reference and eight ambient clips, one day and one
 * night clip per season.
 */
using UnityEngine;

[System.Serializable]
public class AudioVariables
{
    public GameObject SFXHolderPrefab;
    public AudioClip SpringDayAmbient;
    public AudioClip SpringNightAmbient;
    public AudioClip SummerDayAmbient;
    public AudioClip SummerNightAmbient;
    public AudioClip AutumnDayAmbient;
    public AudioClip AutumnNightAmbient;
    public AudioClip WinterDayAmbient;
    public AudioClip WinterNightAmbient;

}
