/*
 * Unity component that carries FootStepsProperties settings, shown in the Inspector because that
 * class is serializable.
 */
using UnityEngine;

public class FootStepsManager : MonoBehaviour
{
    public FootStepsProperties footStepsProperties;   
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
