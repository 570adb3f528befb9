using UnityEngine;

public class UpdateUserData : MonoBehaviour {


	// Use this for initialization
	void Start () {
        // Refreshes the user's access data once, when this object starts.
        GameManager.Instance.UpdateUserAccessData();
    }
}
