using I2.Loc;
using UnityEngine;

/// <summary>
/// The game's language over I2's LocalizationManager, whose languages carry the GameLanguages names
/// ("English", "Arabic"). Next and previous step through I2's languages and wrap around.
/// </summary>
public class LocalizeHandler : Singleton<LocalizeHandler>
{
    /// <summary>
    /// Any I2 language that is not Arabic reads as English.
    /// </summary>
    public GameLanguages CurrentLanguage
    {
        get
        {
            string language = LocalizationManager.CurrentLanguage;
            return language != null && language.Contains("Arabic") ? GameLanguages.Arabic : GameLanguages.English;
        }
    }

    public void SetLanguage(GameLanguages language)
    {
        LocalizationManager.CurrentLanguage = language.ToString();
    }

    public void SetNextLanguage()
    {
        StepLanguage(1);
    }

    public void SetPrevLanguage()
    {
        StepLanguage(-1);
    }

    void StepLanguage(int step)
    {
        var languages = LocalizationManager.GetAllLanguages();
        int index = languages.IndexOf(LocalizationManager.CurrentLanguage);
        LocalizationManager.CurrentLanguage = languages[(index + step + languages.Count) % languages.Count];
    }
}
