// Stand-in for Unity's SceneManager: the host builds the scene asked for.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static int? requested_scene;
    /// <summary>
    /// Only records the index; Unity loads the scene.
    /// </summary>
    public static void LoadScene(int sceneBuildIndex) => requested_scene = sceneBuildIndex;
}
