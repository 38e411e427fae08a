// Plain stand-in for Unity's scene manager, not Unity's code: the host loads the scene.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{

    public static int requestedIndex = -1;

    public static void LoadScene( int sceneBuildIndex ) => requestedIndex = sceneBuildIndex;

}
