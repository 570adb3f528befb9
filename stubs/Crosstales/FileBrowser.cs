// Stand-in for Crosstales' File Browser (Crosstales.FB): there is no dialog; the file that the
// user would pick is the one the example names in NextPath (null: the user cancels).
namespace Crosstales.FB
{
    public struct ExtensionFilter
    {
        public string Name;
        public string[] Extensions;
        public ExtensionFilter(string filterName, params string[] filterExtensions) { Name = filterName; Extensions = filterExtensions; }
    }

    public static class FileBrowser
    {
        /// <summary>The path that the next pick answers with; null means cancelled.</summary>
        public static string NextPath;

        public static string OpenSingleFile(string title, string directory, params ExtensionFilter[] extensions)
            => NextPath ?? string.Empty;
    }
}
