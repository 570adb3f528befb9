/*
 * Serializable settings: a test-mode flag plus an app ID and key, both empty by default.
 */
namespace AppStoresSupport {
    [System.Serializable]
    public class AppStoreSetting {
        public bool IsTestMode;
        public string AppID = string.Empty;
        public string AppKey = string.Empty;
    }
}
