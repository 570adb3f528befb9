/*
 * Serializable fog settings pairing a Unity fog mode with a color gradient.
 */
using UnityEngine;

[System.Serializable]
public class FogSettings
{      
   public FogMode Fogmode;
	 public Gradient baseFogColor;
}
