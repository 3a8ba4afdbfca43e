/*
 * Keeps this object alive across scene loads, caps the frame rate at 60, notifies
 * ApplicationStateHandler, then loads the scene at build index 1; quit and pause events are passed
 * on to the same handler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Managers
{
    public class ApplicationStateManager : MonoBehaviour
    {
        void Start()
        {
            DontDestroyOnLoad(this);

            Application.targetFrameRate = 60;

            ApplicationStateHandler.OnStart();

            SceneManager.LoadScene(1);
        }

        [RuntimeInitializeOnLoadMethod]
        public static void Init()
        {
            Debug.Log("Debug.isDebugBuild " + Debug.isDebugBuild);
            // Logging stays enabled only in debug builds.
            Debug.logger.logEnabled = Debug.isDebugBuild;
        }

        void OnApplicationQuit()
        {
            ApplicationStateHandler.OnApplicationQuit();
        }

        void OnApplicationPause(bool paused)
        {
            ApplicationStateHandler.OnApplicationPause(paused);
        }
    }
}
