// Stand-in for UnityEngine.SceneManagement (Unity engine): the host registers a builder per scene
// name; loading a scene destroys every object not kept with DontDestroyOnLoad, builds the named
// scene, makes it the active one and raises sceneLoaded. LoadScene takes effect at the end of the
// frame; LoadSceneAsync reports progress over a few frames and holds at 0.9 while
// allowSceneActivation is false.
using System.Collections.Generic;
using UnityEngine.Events;
using StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<(string name, AsyncOperation op)> pending = new List<(string, AsyncOperation)>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { name = Engine.activeSceneName };

        public static void LoadScene(string sceneName)
        {
            if (Engine.inFrame) pending.Add((sceneName, null));
            else Engine.LoadSceneNow(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            pending.Add((sceneName, op));
            return op;
        }

        internal static void FinishPendingLoads()
        {
            foreach (var entry in pending.ToArray())
            {
                AsyncOperation op = entry.op;
                if (op != null && op.progress < 0.9f)
                {
                    op.progress = System.Math.Min(0.9f, op.progress + 0.45f);
                    continue;
                }
                if (op != null && !op.allowSceneActivation) continue;
                pending.Remove(entry);
                Engine.LoadSceneNow(entry.name);
                if (op != null)
                {
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
        }

        internal static void RaiseSceneLoaded(string name) => sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);

        internal static void Reset()
        {
            pending.Clear();
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;

        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        internal static AsyncOperation Done() => new AsyncOperation { isDone = true, progress = 1f };
    }
}
