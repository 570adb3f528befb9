/*
 * Keeps one GalleryUser alive across scene loads; UpdateUser starts an asynchronous read of the
 * "users/<uid>" node from the default Firebase Realtime Database.
 */
using Firebase.Auth;
using Firebase.Database;
using UnityEngine;

public class GalleryUser : MonoBehaviour {

    public static GalleryUser Instance;
    public string userName { get; private set; }
    public string userCountry{ get; private set; }
    void Awake()
    {
        // The first instance to wake becomes Instance and survives scene loads, and any later copy
        // destroys its whole GameObject.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(Instance);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public void UpdateUser(string uid)
    {
        var dbreference = FirebaseDatabase.DefaultInstance.RootReference;

        var auth = FirebaseAuth.DefaultInstance;
        var query = dbreference.Child("users").Child(uid);
        query.GetValueAsync().ContinueWith(task =>
        {
        });
    }


    
}
