// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): loads the builders the host registered.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void AddScene(int buildIndex, System.Action build) => Engine.scenes[buildIndex] = build;

        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.pendingLoad = new AsyncOperation { scene = sceneBuildIndex };
            return Engine.pendingLoad;
        }
    }
}
