/*
 * Keeps one Navigator, made on first getInstance, that tracks the active scene's name. LoadLevel
 * raises isLoading and stores the requested name before asking SceneManager to load. The
 * sceneLoaded handler hooked up in the constructor then clears the flag and replaces the name with
 * that of the scene that actually loaded.
 */
using UnityEngine.SceneManagement;

namespace EduUtils.Interface.Navigation
{
    /// <summary>
    /// Loads scenes and remembers the current one.
    /// </summary>
    public class Navigator
    {
        private static Navigator instance;

        /// <summary>
        /// True from LoadLevel until the scene has loaded.
        /// </summary>
        public bool isLoading;

        public string currentScene;

        public static Navigator getInstance()
        {
            if (instance == null)
                instance = new Navigator();
            return instance;
        }

        private Navigator()
        {
            this.currentScene = SceneManager.GetActiveScene().name;
            SceneManager.sceneLoaded += this.SceneLoaded;
        }

        public void LoadLevel(string name)
        {
            this.isLoading = true;
            // Set before the load call, so while isLoading is true currentScene already names the
            // scene being loaded.
            this.currentScene = name;
            SceneManager.LoadScene(name);
        }

        private void SceneLoaded(Scene scene, LoadSceneMode mode)
        {
            this.isLoading = false;
            this.currentScene = scene.name;
        }
    }
}
