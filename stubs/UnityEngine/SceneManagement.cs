// Stand-in for UnityEngine.SceneManagement and UnityEngine.Events: LoadScene hands the name to the
// builder the host registered (Player.RegisterScene); the load happens at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            Player.RequestScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Player.activeScene };
        }

        internal static void RaiseLoaded(string name)
        {
            if (sceneLoaded != null)
            {
                sceneLoaded(new Scene { name = name }, LoadSceneMode.Single);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
