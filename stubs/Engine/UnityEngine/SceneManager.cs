// Stand-in for Unity's SceneManager (not the engine): loads through Engine.LoadScene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
