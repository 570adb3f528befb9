using UnityEngine;
using UnityEngine.UI;

public class HorizontalLayoutAlignmentSwitcher : MonoBehaviour
{
    private bool _initialized;
    private LayoutElement[] childElements;

    public void Start()
    {
        if(GameManager.IsMobilePlatform)
        {
            // for now looks like the Arabic text is written correctly on mobile
            return;
        }

        Initialize();
    }

    private void Initialize()
    {
        if (_initialized)
            return;
        // Children are collected once, including inactive ones, in their original order. Both
        // languages reorder from this cached order, not the current one, and later children are
        // not picked up.
        childElements = GetComponentsInChildren<LayoutElement>(true);

        I2.Loc.LocalizationManager.OnLocalizeEvent += OnLanguageChange;
        _initialized = true;

        OnLanguageChange();
    }

    public void OnEnable()
    {
        if (GameManager.IsMobilePlatform)
        {
            // for now looks like the Arabic text is written correctly on mobile
            return;
        }
        Initialize();

        I2.Loc.LocalizationManager.OnLocalizeEvent += OnLanguageChange;
    }

    public void OnDisable()
    {
        if (GameManager.IsMobilePlatform)
        {
            // for now looks like the Arabic text is written correctly on mobile
            return;
        }

        I2.Loc.LocalizationManager.OnLocalizeEvent -= OnLanguageChange;
    }

    public void OnDestroy()
    {
        if (GameManager.IsMobilePlatform)
        {
            // for now looks like the Arabic text is written correctly on mobile
            return;
        }
        I2.Loc.LocalizationManager.OnLocalizeEvent -= OnLanguageChange;
    }


    void OnLanguageChange()
    {
        // Ensures childElements exists if the event fires before Start.
        Initialize();
        int siblingIndex = 0;
        // English places the children at sibling indices 0 to n-1 in collected order. Arabic
        // places them reversed, so A,B,C become C,B,A. Other languages leave the current order.
        switch(LocalizeHandler.Instance.CurrentLanguage)
        {
            case GameLanguages.English:
                for(int i = 0; i < childElements.Length;i++)
                {
                    childElements[i].transform.SetSiblingIndex(siblingIndex);
                    siblingIndex++;
                }
                break;
            case GameLanguages.Arabic:
                for(int i = childElements.Length -1; i >= 0 ;i--)
                {
                    childElements[i].transform.SetSiblingIndex(siblingIndex);
                    siblingIndex++;
                }
                break;
        }
    }
}
