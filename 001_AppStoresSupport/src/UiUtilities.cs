/*
 * Small helpers: an Image extension that changes only alpha, regex checks for Arabic and Latin
 * letters in a string, and string extensions for empty-or-null tests.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using System.Text.RegularExpressions;

public static class ImageUtilities {
    public static void SetAlpha(this Image image, float alpha) {
        // Color is a struct, so a copy is changed and assigned back; assigning image.color.a
        // directly would not compile.
        var color = image.color;
        color.a = alpha;
        image.color = color;
    }
}
public class LanguageUtils : MonoBehaviour {

    public static bool HasArabicCharacter(string input) {
        // Matches when any character falls in one of the four code point ranges.
        Regex regex = new Regex("[\u0600-\u06FF]|[\u0750-\u077F]|[\uFB50-\uFC3F]|[\uFE70-\uFEFC]");
        return regex.IsMatch(input);
    }

    public static bool HasEnglishCharacter(string input) {
        // ASCII letters only; accented Latin letters do not count.
        Regex regex = new Regex("[A-Z]|[a-z]");
        return regex.IsMatch(input);
    }

    public static bool IsBilingual(string input) {
        return HasEnglishCharacter(input) && HasArabicCharacter(input);
    }
}

public static class StringUtilities {
    public static bool IsValidUrl(this string str) {
        if (str == string.Empty || str == null) {
            return false;
        } else {
            return true;
        }
    }

    public static bool IsNullOrEmpty(this string str) {
        // As an extension it can run on a null string without throwing, and null gives true.
        if (str == string.Empty || str == null) {
            return true;
        } else {
            return false;
        }
    }
}
