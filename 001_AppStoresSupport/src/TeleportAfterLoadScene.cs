/*
 * Survives the scene change. Each time a scene loads, it waits 0.7 s, teleports to the stored
 * hotspot through NavigationManager, then after another 0.5 s unsubscribes and destroys itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class TeleportAfterLoadScene : MonoBehaviour {
    public string HotSpotToJumpTo;

    void Start () {
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
        StartCoroutine(TeleportAfterLoad());
	}

    IEnumerator TeleportAfterLoad() {
        yield return new WaitForSeconds(0.7f);
        NavigationManager.Instance.Teleport(HotSpotToJumpTo);
        yield return new WaitForSeconds(0.5f);
        SceneManager.sceneLoaded -= OnSceneLoaded;
        Destroy(gameObject);

    }
}
