// Stand-in for the Unity engine's SceneManager: a load drops the scene's objects, keeps DontDestroyOnLoad ones, and starts an empty scene.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "" };
        static readonly List<(string name, AsyncOperation op, int frame)> queued = new List<(string, AsyncOperation, int)>();

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            if (Runtime.inFrame) queued.Add((sceneName, null, 0));
            else Load(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            queued.Add((sceneName, op, Time.frameCount + (Runtime.inFrame ? 1 : 0)));
            return op;
        }

        internal static void EndOfFrame()
        {
            for (int i = 0; i < queued.Count; i++)
            {
                var (name, op, frame) = queued[i];
                if (Time.frameCount < frame) continue;
                queued.RemoveAt(i--);
                Load(name);
                if (op != null) op.isDone = true;
            }
        }

        static void Load(string sceneName)
        {
            foreach (var go in Runtime.objects.ToArray())
                if (!go.destroyed && go.transform.parentT == null && !go.keep) Runtime.DestroyNow(go);
            active = new Scene { name = sceneName };
            Time.timeSinceLevelLoad = 0;
        }

        internal static void Clear()
        {
            queued.Clear();
            active = new Scene { name = "" };
        }
    }
}
