using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class ProjectVersionLocalized : MonoBehaviour
{
    [SerializeField] private CustomLocalizer _customLocalizer;

    /// <summary>
    /// Set once in Awake; this script does not update the version again.
    /// </summary>
    private void Awake() {
        // we will set the input to contain the current version of the project.
        _customLocalizer.UpdateLocalizedInput(1, GameManager.ProjectSettings.projectVersion);
    }
}
