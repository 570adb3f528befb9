using UnityEngine;

public class UiBuilder : MonoBehaviour
{
    [SerializeField]
    GameObject PcPromptsPrefab;

    private void Awake()
    {
        BuildUiFromSettings();
    }

    void Start()
    {
    }

    void BuildUiFromSettings()
    {
        bool isPc = false;
        #if !UNITY_IOS && !UNITY_ANDROID
        isPc = true;
        #endif
        if (isPc || GameManager.ProjectSettings.ShowPcPromptsOnMobile)
        {
            Instantiate(PcPromptsPrefab, transform);
        }
    }
}
