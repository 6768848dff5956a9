/*
 * Stand-in for Unity's scene manager: LoadScene takes effect at the end of the frame.
 */
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // takes effect at the end of the frame
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
    }
}
