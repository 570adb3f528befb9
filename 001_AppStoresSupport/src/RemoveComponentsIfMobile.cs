using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A more general script to remove any component(s) (like HUD Camera) or group of components (UI and render texture together) on mobiles
/// </summary>
public class RemoveComponentsIfMobile : MonoBehaviour {

	[SerializeField]
	List<Component> ComponentsToDisable; 

	void Awake () {
		foreach (Component comp in ComponentsToDisable) {
			// Each listed component is destroyed. The script then removes itself, so this runs
			// once.
			Destroy(comp);
		}
		Destroy(this);
	}
}
