/*
 * Scene component holding the camera, the prey pool and the prey spawn locations.
 */
using UnityEngine;

public class BaseSceneSettings : MonoBehaviour
{
    public Camera camera = null;

    [Header("Prey")]
    public Transform preyPoolTransform;
    public Transform[] preyLocations;
}
