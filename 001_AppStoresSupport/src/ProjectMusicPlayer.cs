/*
 * Plays the project's main menu music on this object's AudioSource as soon as it wakes.
 */
using UnityEngine;

public class ProjectMusicPlayer : MonoBehaviour {

    void Awake() {
        var audioSource = GetComponent<AudioSource>();

        audioSource.clip = GameManager.ProjectSettings.projectArtwork.MainMenuMusic;
        audioSource.Play();
    }
}
