/*
 * Registers this named point with NavigationManager on Awake for teleport lookups.
 */
using UnityEngine;

public class HotspotPosition : MonoBehaviour {
	public string Name;


	void Awake () {
		NavigationManager.Instance.RegisterHotSpot(this);
	}
	
}
