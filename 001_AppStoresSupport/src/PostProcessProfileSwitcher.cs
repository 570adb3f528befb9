using UnityEngine;

using UnityEngine.Rendering.PostProcessing;


/// <summary>
/// Substitutes the sharedProfile inside PostProcessVolume component
/// with the mobile version on Awake.
/// </summary>
public class PostProcessProfileSwitcher : MonoBehaviour {

    [SerializeField]
    PostProcessVolume ppVolume;

    [SerializeField]
    PostProcessProfile mobileProfile;
    [SerializeField]
    PostProcessProfile pcProfile;

    void Awake() {
        // The inspector value is overwritten, so a PostProcessVolume must sit on this same object.
        ppVolume = GetComponent<PostProcessVolume>();
        // sharedProfile swaps the profile asset reference itself rather than a per-volume copy.
        ppVolume.sharedProfile = mobileProfile;
    }
}
