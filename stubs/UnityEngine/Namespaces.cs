// Stand-in for Unity's UnityEngine.Assertions and UnityEngine.SocialPlatforms: the project only
// imports these namespaces, so each holds just enough to exist.
namespace UnityEngine.Assertions
{
    public class AssertionException : System.Exception
    {
        public AssertionException(string message, string userMessage) : base(message + " " + userMessage) { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope { Today, Week, AllTime }
}
