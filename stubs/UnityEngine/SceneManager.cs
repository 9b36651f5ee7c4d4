// Stand-in for Unity's scene manager (UnityEngine.SceneManagement, not here): a scene is built by the builder
// that the host registers under its name, at the end of the frame that asks for it.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
    }
}
