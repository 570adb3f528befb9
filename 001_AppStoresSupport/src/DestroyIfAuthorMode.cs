/*
 * Removes its object in author mode, or whenever user-generated content is disabled.
 */
using UnityEngine;

public class DestroyIfAuthorMode : MonoBehaviour
{
    void Awake()
    {
        if (GameManager.IsAuthorMode || !GameManager.ProjectSettings.enableUserGeneratedContentSystem)
            Destroy(gameObject);
    }
}
