// Stand-in for the ArabicSupport library's ArabicFixer: the text is returned as given (shaping of
// Arabic letters for display is the renderer's business, and there is no renderer here).
namespace ArabicSupport
{
    public static class ArabicFixer
    {
        public static string Fix(string str) => str;
        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers) => str;
    }
}
