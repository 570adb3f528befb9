using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loading screen shown while a scene loads, with its progress from 0 to 100. It sits on the
/// transition canvas that GameManager creates once, so it lives across scene loads.
/// </summary>
public class SceneTransition : MonoBehaviour
{
    public static SceneTransition Instance;

    [SerializeField] private GameObject transitionPanel = null;
    [SerializeField] private Slider progressBar = null;
    [SerializeField] private TextMeshProUGUI progressText = null;

    private int progress;

    public int Progress
    {
        get { return progress; }
    }

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        transitionPanel.SetActive(false);
    }

    public void ShowTransitionScene()
    {
        transitionPanel.SetActive(true);
    }

    public void HideTransitionScene()
    {
        transitionPanel.SetActive(false);
    }

    /// <summary>
    /// Shows the progress in percent on the bar and its text.
    /// </summary>
    public void SetLoadProgress(int progress)
    {
        this.progress = progress;
        progressBar.value = progress / 100f;
        progressText.text = progress + "%";
    }
}
