using UnityEngine;

[System.Serializable]
public class FootStepsProperties
{
    public FootStepsContainer[] footStepsContainer; // Container which holds sound to sync with player movements 
    public bool footStepsSoundEnabled = true;       // Enables footsteps sound                     
    
    [System.Serializable]
    public class FootStepsContainer
    {
        public string tag;        // tag of object
        public AudioClip[] footStepsClips;  // Audio clips of this type of object    
        /// <summary>
        /// Hidden from the Inspector but still serialized, because the field is public.
        /// </summary>
        [HideInInspector]
        public int currentIndex;  // Current clip playing  

    }  
}
