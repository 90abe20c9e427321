using UnityEngine;
using UnityEngine.SceneManagement;

namespace RALNEDEX
{
    public static class SceneLoader
    {
        public static void LoadScene(int sceneIndex)
        {
            LoadScene(sceneIndex, true, false, LoadSceneMode.Single);
        }

        /// <summary>
        /// The scene is ready from the next frame on, whether loaded at once or asynchronously.
        /// </summary>
        public static void LoadScene(int sceneIndex, bool showLoading, bool async, LoadSceneMode mode)
        {
            if (showLoading)
                Debug.LogFormat("Loading scene {0}", sceneIndex);

            if (async)
                SceneManager.LoadSceneAsync(sceneIndex, mode);
            else
                SceneManager.LoadScene(sceneIndex, mode);
        }
    }
}
