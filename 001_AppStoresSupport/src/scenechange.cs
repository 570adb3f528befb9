using UnityEngine;

public class scenechange : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Key 1 loads scene1, key 2 loads scene2; key 1 wins if both are pressed.
		if(Input.GetKeyDown(KeyCode.Alpha1)){
		
			Application.LoadLevel("scene1");
		}

		else if(Input.GetKeyDown(KeyCode.Alpha2)){
		
			Application.LoadLevel("scene2");
		
		}
	
	}
}
