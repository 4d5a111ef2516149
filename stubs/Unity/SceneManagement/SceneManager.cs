// Stand-in for UnityEngine.SceneManagement.SceneManager: scenes are builders the host registers with Player.RegisterScene.
using UnityEngine.Headless;

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        // Activates at the end of a frame once allowSceneActivation is true; progress stays at 0.9 until then.
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Player.LoadSceneAsync(sceneName); }
    }
}
