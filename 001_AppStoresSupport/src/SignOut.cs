/*
 * Hides itself when user login is disabled; otherwise its button signs out any current Firebase
 * user and loads the 02_Login scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Auth;

public class SignOut : MonoBehaviour {
    private void Start()
    {
        if(!GameManager.ProjectSettings.enableUserLogin){
            gameObject.SetActive(false);
            return;
        }
        GetComponent<Button>().onClick.AddListener(OnSignOut);
    }

    void OnSignOut()
    {
        if (FirebaseAuth.DefaultInstance.CurrentUser != null)
        {
            FirebaseAuth.DefaultInstance.SignOut();
        }
        SceneManager.LoadScene("02_Login");
    }
}
