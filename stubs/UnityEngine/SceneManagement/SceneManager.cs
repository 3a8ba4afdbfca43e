// Stand-in for Unity's SceneManager: scenes by name and build index; loads take effect at the next frame.
using System;

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(Engine.EnsureScene()); }

        public static bool SetActiveScene(Scene scene)
        {
            SceneData d = scene.Data;
            if (d == null || !d.isLoaded || d == Engine.s_DontDestroyScene) return false;
            Engine.s_ActiveScene = d;
            return true;
        }

        public static Scene GetSceneAt(int index)
        {
            if (index < 0 || index >= Engine.s_Scenes.Count) throw new ArgumentException("Invalid scene index");
            return new Scene(Engine.s_Scenes[index]);
        }

        /// <summary>
        /// Only an exact name matches in this stub, unlike Unity, which also accepts the scene's
        /// path.
        /// </summary>
        public static Scene GetSceneByName(string name)
        {
            foreach (SceneData d in Engine.s_Scenes)
            {
                if (d.name == name) return new Scene(d);
            }
            return new Scene(null);
        }

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            foreach (SceneData d in Engine.s_Scenes)
            {
                if (d.buildIndex == buildIndex) return new Scene(d);
            }
            return new Scene(null);
        }

        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName, -1, LoadSceneMode.Single, false); }
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(null, sceneBuildIndex, LoadSceneMode.Single, false); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Engine.RequestLoad(sceneName, -1, mode, true); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return Engine.RequestLoad(null, sceneBuildIndex, mode, true); }

        public static bool UnloadScene(string sceneName) { return Unload(GetSceneByName(sceneName)); }

        private static bool Unload(Scene scene)
        {
            SceneData d = scene.Data;
            if (d == null || !d.isLoaded || d == Engine.s_DontDestroyScene) return false;
            if (Engine.s_Scenes.Count <= 1)
            {
                Debug.LogError("Unloading the last loaded scene " + d.name + "(build index: " + d.buildIndex + "), is not supported. Please use SceneManager.LoadScene()/EditorSceneManager.OpenScene() to switch to another scene.");
                return false;
            }
            Engine.UnloadSceneNow(d);
            return true;
        }
    }
}
