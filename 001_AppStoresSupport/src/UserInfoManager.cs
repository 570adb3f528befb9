using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles visibility of the MultiInfoTriggers. 
/// </summary>
public class UserInfoManager : MonoBehaviour {


    private UserInfoController _input;


    public List<MultiInfoTrigger> InfoHotSpots = new List<MultiInfoTrigger>();


    public delegate void InfoEvent();
    public event InfoEvent OnInfoTriggerAddedToScene;

    public static UserInfoManager Instance {
        get; set;
    }
    public void Awake() {
        // The last Awake wins: a second manager replaces the first as Instance.
        Instance = this;  

        // The input controller is added at runtime, one per manager.
        _input = this.gameObject.AddComponent<UserInfoController>();
    }

    void Update() {
        if (_input.InfoTogglePressed) {
            ToggleInfoVisibility();
        }
    }

    /// <summary>
    /// Each hideable spot is flipped on its own. They stay in step only because RegisterInfoTrigger
    /// hides each one at the start.
    /// </summary>
    public void ToggleInfoVisibility() {
        foreach(MultiInfoTrigger spot in InfoHotSpots) {
            if (!spot.AlwaysVisible) { // if off, keep off
                spot.gameObject.SetActive(!spot.gameObject.activeSelf);
            }
        }
    }

    // called by enabled UserInfoTrigger in builds with different access tiers
    public void RegisterInfoTrigger(MultiInfoTrigger spot) {
        InfoHotSpots.Add(spot);
        // Always-visible spots stay active and never trigger the announcement.
        if (!spot.AlwaysVisible) {
            AnnounceHavingInfoTriggers();
            spot.gameObject.SetActive(false);
        }
    }
    private void AnnounceHavingInfoTriggers() { 
        // Runs for each hideable spot; the event fires for the first of them.
        if(InfoHotSpots.FindAll(spot => !spot.AlwaysVisible).Count == 1) {
            if (OnInfoTriggerAddedToScene != null) { // first hot spot
                OnInfoTriggerAddedToScene();
            }
        } 
    }
}
