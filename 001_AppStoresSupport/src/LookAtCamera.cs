using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Vector from camera to this object, so the object's forward points away from the camera.
        Vector3 directionFromCamera = gameObject.transform.position - Camera.main.transform.position;
        // Zeroing Y keeps the rotation upright; a zero vector when directly above or below gives
        // LookRotation nothing to face.
        directionFromCamera.y = 0; //IMPORTANT!!! Can't roll on z axis. 
        gameObject.transform.rotation = Quaternion.LookRotation(directionFromCamera);
        //^^ This will make text face the camera without any tilting. 
    }

}
