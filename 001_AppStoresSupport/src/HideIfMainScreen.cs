using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This object is checked on in mobile builds to control visibility of the UI with no need for 
/// full blown UI component like UIManager.
/// </summary>
public class HideIfMainScreen : MonoBehaviour {

	void Start () {
		// Removes the object only in the main menu scene, matched by build index.
		if(SceneManager.GetActiveScene().buildIndex == GameManager.MainMenuSceneIndex) {
            Destroy(this.gameObject);
        }
	}
}
