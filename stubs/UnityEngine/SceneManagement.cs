// Stand-in for the Unity engine's UnityEngine.SceneManagement: the host registers each scene's
// builder with the Engine; loading destroys the old scene's objects and runs the new builder.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.ActiveScene };
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.LoadAsync(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return Engine.LoadAsync(Engine.SceneName(sceneBuildIndex));
        }
    }
}
