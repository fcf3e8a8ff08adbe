// Stand-in for the Unity engine's scene management: the active scene and asynchronous scene loads over the host's build list.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int index) { buildIndex = index; }
        public int buildIndex { get; }
        public string name => buildIndex >= 0 && buildIndex < EngineHost.scenes.Length ? EngineHost.scenes[buildIndex] : "";
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(EngineHost.activeScene);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(Array.IndexOf(EngineHost.scenes, sceneName), sceneName);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, sceneBuildIndex.ToString());

        static AsyncOperation LoadSceneAsync(int index, string label)
        {
            if (index < 0 || index >= EngineHost.scenes.Length)
            {
                // This stub logs a plain message. Unity reports it as an error.
                Debug.Log("Scene '" + label + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var op = new AsyncOperation { sceneIndex = index };
            EngineHost.loads.Add(op);
            return op;
        }
    }
}
