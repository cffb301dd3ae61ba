// Stand-in for the Unity engine (not Unity's code): scene loading, written from the game's calls.
// Scenes are registered by the host (Host.AddScene) with the code that builds them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AsyncOperation : YieldInstruction
    {
        internal int buildIndex;

        public float progress { get; internal set; }

        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }

        public int buildIndex { get; internal set; }
    }

    /// <summary>
    /// A load happens at the end of the frame it was asked in (or of the next frame, when asked
    /// between frames). An asynchronous load reports progress over the following frames first.
    /// </summary>
    public static class SceneManager
    {
        internal static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        private static Scene active;
        internal static int loads;
        private static int pending = -1;
        private static AsyncOperation loading;

        internal static void Reset()
        {
            scenes.Clear();
            active = new Scene { name = string.Empty, buildIndex = -1 };
            pending = -1;
            loading = null;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            pending = IndexOf(sceneName);
        }

        /// <summary>
        /// The mode is ignored, and Single is the only value here, unlike Unity, which also offers
        /// Additive loading.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            pending = sceneBuildIndex;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(IndexOf(sceneName));
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            loading = new AsyncOperation { buildIndex = sceneBuildIndex };
            return loading;
        }

        private static int IndexOf(string sceneName)
        {
            foreach (KeyValuePair<int, KeyValuePair<string, Action>> scene in scenes)
            {
                if (scene.Value.Key == sceneName)
                {
                    return scene.Key;
                }
            }
            throw new ArgumentException("Scene '" + sceneName + "' is not in the build");
        }

        internal static void EndFrame()
        {
            if (loading != null && loading.progress < 0.9f)
            {
                loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
            }
            else if (loading != null)
            {
                AsyncOperation done = loading;
                loading = null;
                LoadNow(done.buildIndex);
                done.progress = 1f;
                done.isDone = true;
            }
            if (pending >= 0)
            {
                int index = pending;
                pending = -1;
                LoadNow(index);
            }
        }

        internal static void LoadNow(int buildIndex)
        {
            KeyValuePair<string, Action> scene = scenes[buildIndex];
            active = new Scene { name = scene.Key, buildIndex = buildIndex };
            loads++;
            Engine.Replace(scene.Value);
        }
    }
}
