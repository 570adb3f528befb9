// Stand-in for Unity's UnityEngine.SceneManagement: scenes are loaded by name or build index
// through Engine, which asks the example for each scene's objects.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex => Engine.Scenes.IndexOf(name);
        public GameObject[] GetRootGameObjects()
        {
            var me = this;
            return Engine.objects.Where(g => g.transform.parent == null && SceneManager.SceneOf(g).name == me.name).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) => a.name == b.name;
        public static bool operator !=(Scene a, Scene b) => a.name != b.name;
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
        public override string ToString() => name;
    }

    public static class SceneManager
    {
        static Scene active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.QueueLoad(sceneName, mode, null);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(Engine.Scenes[sceneBuildIndex], mode);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            Engine.QueueLoad(sceneName, mode, op);
            return op;
        }

        /// <summary>
        /// Every object outside DontDestroyOnLoad reports the active scene here, whereas Unity
        /// keeps each object in the scene that loaded it, so after an additive load the two differ.
        /// </summary>
        internal static Scene SceneOf(GameObject go)
            => go.isAsset ? default : go.transform.root.gameObject.kept ? new Scene { name = "DontDestroyOnLoad" } : active;
        internal static Scene Loaded(string name) => active = new Scene { name = name };
        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode) => sceneLoaded?.Invoke(scene, mode);
    }
}
