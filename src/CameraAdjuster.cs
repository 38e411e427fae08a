/*
 * Start leaves the orthographic size alone when Camera.main's aspect is 1.7 or more, uses aspect32
 * from 1.5 (3:2) upward, else aspect43 (4:3 is about 1.33).
 */
using UnityEngine;

[RequireComponent( typeof(Camera) )]
public class CameraAdjuster : MonoBehaviour
{

    public Camera camera;

    public float aspect43;
    public float aspect32;

    private void Start()
    {
        if ( Camera.main.aspect >= 1.7f ) return;
        if ( Camera.main.aspect >= 1.5f )
        {
            camera.orthographicSize = aspect32;
        }
        else
        {
            camera.orthographicSize = aspect43;
        }

    }

}
