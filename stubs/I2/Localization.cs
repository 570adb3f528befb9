// Stand-in for I2 Localization (I2.Loc): the current language, the known texts per language and
// term, and the Localize component that shows a term's text on its object. No language source is
// loaded: the example or the game adds texts with AddTranslation; where no text is known the
// translation is the term itself.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public delegate void OnLocalizeCallback();
        /// <summary>Raised when the current language changes.</summary>
        public static event OnLocalizeCallback OnLocalizeEvent;

        static readonly Dictionary<string, Dictionary<string, string>> texts = new Dictionary<string, Dictionary<string, string>>();
        static string current = "English";

        public static string CurrentLanguage
        {
            get => current;
            set
            {
                if (current == value) return;
                current = value;
                OnLocalizeEvent?.Invoke();
            }
        }

        /// <summary>Adds (or replaces) the text of a term in a language, adding the language.</summary>
        public static void AddTranslation(string language, string term, string text)
        {
            if (!texts.TryGetValue(language, out var terms)) texts[language] = terms = new Dictionary<string, string>();
            terms[term] = text;
        }

        public static List<string> GetAllLanguages() => texts.Keys.ToList();

        public static string GetTranslation(string Term)
            => Term != null && texts.TryGetValue(current, out var terms) && terms.TryGetValue(Term, out var text) ? text : Term;
    }

    /// <summary>Shows the translation of Term in the Text or TMP_Text on the same object, again
    /// whenever the language changes.</summary>
    public class Localize : MonoBehaviour
    {
        public string Term { get; set; } = "";

        public void SetTerm(string primary)
        {
            Term = primary;
            OnLocalize();
        }

        public void OnLocalize()
        {
            if (string.IsNullOrEmpty(Term)) return;
            var text = LocalizationManager.GetTranslation(Term);
            var ui = GetComponent<UnityEngine.UI.Text>();
            if (ui != null) ui.text = text;
            var tmp = GetComponent<TMPro.TMP_Text>();
            if (tmp != null) tmp.text = text;
        }

        void OnEnable()
        {
            LocalizationManager.OnLocalizeEvent += OnLocalize;
            OnLocalize();
        }

        void OnDisable() => LocalizationManager.OnLocalizeEvent -= OnLocalize;
    }
}
