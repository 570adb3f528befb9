/*
 * Loads GameManager.SelectedScene asynchronously behind a transition screen, and survives the
 * scene change through DontDestroyOnLoad. One coroutine waits for the load. Another raises the
 * progress bar step by step until it reaches 95.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SingleLevelLoader : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        SceneTransition.Instance.ShowTransitionScene();

       SceneTransition.Instance.SetLoadProgress( 10); 

        StartCoroutine(LevelLoad());
        StartCoroutine(ProgressBarUpdate());
    }

    IEnumerator LevelLoad()
    {
        var levelLoadAsync = SceneManager.LoadSceneAsync(GameManager.SelectedScene);

        while (!levelLoadAsync.isDone)
        {
            yield return null;
        }


        // The load sets progress to 100, which also ends the ProgressBarUpdate loop.
        SceneTransition.Instance.SetLoadProgress( 100);
  


        // Waits three frames after the load before hiding the transition, then one more frame
        // before destroying this object.
        yield return null;
        yield return null;
        yield return null;

        SceneTransition.Instance.HideTransitionScene();
        yield return null;
        Destroy(gameObject);
    }

    IEnumerator ProgressBarUpdate()
    {
        while(SceneTransition.Instance.Progress < 95)
        {
            // Integer Random.Range excludes its maximum, so each step waits 1 or 2 seconds and
            // adds 2 or 4 percent. For example, starting from 10, reaching 95 takes at least 22
            // steps.
            yield return new WaitForSeconds(Random.Range(1, 3));
            SceneTransition.Instance.SetLoadProgress(Mathf.Clamp(SceneTransition.Instance.Progress + (Random.Range(1, 3) * 2), 0, 100));
        }
    }
}
