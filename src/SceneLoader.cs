/*
 * LoadScene loads a scene by build index once; later calls on this component are ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    private bool loading = false;

    public void LoadScene( int index )
    {

        if ( loading ) return;

        SceneManager.LoadScene( index );
        loading = true;
    }

}
