// Stand-in for the Unity engine's SceneManager: a load drops the scene's objects, keeps DontDestroyOnLoad ones, and starts an empty scene.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded => true;
        public bool IsValid() => name != null;
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "" };
        static readonly List<(string name, AsyncOperation op)> queued = new List<(string, AsyncOperation)>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        public static Scene GetActiveScene() => active;
        public static int sceneCount => 1;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (Runtime.inFrame) queued.Add((sceneName, null));
            else Load(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            queued.Add((sceneName, op));
            return op;
        }

        internal static void EndOfFrame()
        {
            for (int i = 0; i < queued.Count; i++)
            {
                var (name, op) = queued[i];
                if (op != null && !op.allowSceneActivation) continue;
                queued.RemoveAt(i--);
                Load(name);
                if (op != null) op.isDone = true;
            }
        }

        static void Load(string sceneName)
        {
            var old = active;
            foreach (var go in Runtime.objects.ToArray())
                if (!go.destroyed && go.transform.parentT == null && !go.keep) Runtime.DestroyNow(go);
            sceneUnloaded?.Invoke(old);
            active = new Scene { name = sceneName };
            Time.timeSinceLevelLoad = 0;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Clear()
        {
            queued.Clear();
            active = new Scene { name = "" };
        }
    }
}
