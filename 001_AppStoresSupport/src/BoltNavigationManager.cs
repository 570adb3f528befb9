/*
 * Routes scene changes through BoltNetwork while a Bolt session is running, otherwise through
 * SceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BoltNavigationManager : NavigationManager {
    
    public override void ChangeScene(string sceneName) {
        if (BoltNetwork.isRunning)
        {
            BoltNetwork.LoadScene(sceneName);
        }else {
            SceneManager.LoadScene(sceneName);
        }
    }
}
