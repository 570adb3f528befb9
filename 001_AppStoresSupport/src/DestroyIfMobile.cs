using UnityEngine;

/// <summary>
/// This component is used to destroy non-essential components. The main point here is to
/// minimize player performance
/// </summary>
public class DestroyIfMobile : MonoBehaviour {

	/// <summary>
	/// Removes the whole GameObject, children included, on its first Start.
	/// </summary>
	void Start () {

        // this handles most of the task if the object is checked as a reference
        Destroy(this.gameObject);
    }
}
