/*
 * On Awake, sets its object active or inactive according to the project's help-panel setting.
 */
using UnityEngine;

public class ShowHelpPanelIfNeeded : MonoBehaviour
{
    void Awake()
    {
        if (GameManager.ProjectSettings.showHelpPanel)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

    }
}
