using UnityEngine;

/// <summary>
/// This class is abusing DontDestroyOnLoad, since it also assigns a singleton instance.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour {

	public static DontDestroyOnLoad dontDestroyOnLoad;

    void Awake()
	{
		// A later copy, for example from reloading a scene, is removed at once, so only the first
		// survives across loads.
		if(dontDestroyOnLoad != null){
			DestroyImmediate(this.gameObject);
		}else{
			dontDestroyOnLoad = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}
}
