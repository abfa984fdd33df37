// Stand-in for the Unity engine: SceneManager (scenes are the builders the host registers with Engine.RegisterScene).
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public int priority { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() =>
            new Scene { buildIndex = Engine.sceneIndex, name = Engine.sceneIndex < 0 ? "" : Engine.scenes[Engine.sceneIndex].name };
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(Engine.scenes[sceneBuildIndex].name);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.pendingScene = sceneName;
            return Engine.pendingOp = new AsyncOperation();
        }
    }
}
