/*
 * Removes this object at start when no Firebase user is signed in or the user is anonymous.
 */
using Firebase.Auth;
using UnityEngine;
using UnityEngine.UI;

public class DisableCreateButton : MonoBehaviour
{
    private void Start()
    {
        if (FirebaseAuth.DefaultInstance.CurrentUser == null || FirebaseAuth.DefaultInstance.CurrentUser.IsAnonymous == true)
        {
            Destroy(gameObject);
        }
        
    }
}
