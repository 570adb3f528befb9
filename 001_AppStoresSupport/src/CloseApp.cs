/*
 * Both public methods do the same thing: call Application.Quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CloseApp : MonoBehaviour {

    public void QuitApplication() {
        Application.Quit();
    }

    public void EndTask() {
        Application.Quit();
    }

}
