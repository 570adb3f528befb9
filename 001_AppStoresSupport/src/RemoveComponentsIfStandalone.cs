/*
 * Removes only itself from its object during Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class RemoveComponentsIfStandalone : MonoBehaviour {

    [SerializeField]
	List<Component> ComponentsToDisable; 

	void Awake () {
        Destroy(this);
	}
}
