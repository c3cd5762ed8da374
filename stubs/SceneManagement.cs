// Stand-in for Unity's scene loading (UnityEngine.SceneManagement). Scenes are not files here: the
// host registers a builder under each scene's name, and a load takes effect at the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public class AsyncOperation
    {
        internal bool done;

        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1 : 0; } }
    }

    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        public static string current;
        internal static AsyncOperation pending;
        static string pendingName;

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pendingName = sceneName;
            pending = new AsyncOperation();
            return pending;
        }

        /// <summary>Destroys what is not kept, then makes and wakes the named scene's objects.</summary>
        internal static void Load()
        {
            AsyncOperation loading = pending;
            pending = null;
            Engine.Destroy(false);
            current = pendingName;
            builders[pendingName]();
            loading.done = true;
            Engine.Awaken();
        }
    }
}
