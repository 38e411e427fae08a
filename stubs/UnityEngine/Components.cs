// Plain stand-in for Unity's components, not Unity's code: with no renderer and no sound device,
// Gizmos and AudioSource print what they are asked to do.
using System.Collections.Generic;

namespace UnityEngine;

public static class Time
{

    public static float deltaTime { get; internal set; }

}

// Set by the host: a press lasts one frame, an axis holds.
public static class Input
{

    private static readonly HashSet<string> pressed = new HashSet<string>();
    private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static bool GetButton( string buttonName ) => pressed.Contains( buttonName );
    public static bool GetButtonDown( string buttonName ) => pressed.Contains( buttonName );
    /// <summary>
    /// An axis never set reads 0 here; Unity throws for an axis that is not set up.
    /// </summary>
    public static float GetAxis( string axisName ) => axes.GetValueOrDefault( axisName );
    public static void Press( string buttonName ) => pressed.Add( buttonName );
    public static void SetAxis( string axisName, float value ) => axes[axisName] = value;
    internal static void EndFrame() => pressed.Clear();

}

public static class Application
{

    public static bool isEditor => false;
    public static bool isPlaying => true;
    public static bool isMobilePlatform;
    public static string version = "";
    public static bool quitRequested;

    /// <summary>
    /// Only sets the flag the host loop checks; Unity's Quit closes the player.
    /// </summary>
    public static void Quit() => quitRequested = true;

}

public static class Gizmos
{

    public static void DrawWireCube( Vector3 center, Vector3 size ) => System.Console.WriteLine( $"gizmo: wire cube {center} size {size}" );
    public static void DrawWireSphere( Vector3 center, float radius ) => System.Console.WriteLine( $"gizmo: wire sphere {center} radius {radius}" );
    public static void DrawLine( Vector3 from, Vector3 to ) => System.Console.WriteLine( $"gizmo: line {from} to {to}" );

}

public class Camera : Behaviour
{

    /// <summary>
    /// Returns the first Camera found, enabled or not; Unity's Camera.main is the first enabled
    /// camera tagged MainCamera.
    /// </summary>
    public static Camera main => FindObjectOfType<Camera>();

    public float orthographicSize = 5.0f;
    public float aspect = 16.0f / 9.0f;

}

public class Animator : Behaviour
{

    private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

    public float speed = 1.0f;

    public void SetFloat( string name, float value ) => parameters[name] = value;
    public float GetFloat( string name ) => parameters.GetValueOrDefault( name );
    public void SetTrigger( string name ) => parameters[name] = 1.0f;
    public void ResetTrigger( string name ) => parameters.Remove( name );

}

public class SpriteRenderer : Component
{

    public bool flipY;

}

public class AudioClip : Object;

public class AudioSource : Behaviour
{

    public void PlayOneShot( AudioClip clip ) => System.Console.WriteLine( "sound: " + clip.name );

}

public class Canvas : Behaviour;

public class CanvasGroup : Component
{

    public float alpha = 1.0f;

}

public class HeaderAttribute( string header ) : System.Attribute;

public class RequireComponent( System.Type type ) : System.Attribute;

public class CreateAssetMenuAttribute : System.Attribute
{

    public string fileName, menuName;
    public int order;

}
