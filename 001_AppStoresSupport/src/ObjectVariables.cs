/*
 * Serializable references to the sun, moon, atmosphere and cloud scene objects.
 */
using UnityEngine;

[System.Serializable]
public class ObjectVariables
{
    public GameObject Sun;
    public GameObject Moon;
    public GameObject Atmosphere;
    public GameObject Clouds;
}
