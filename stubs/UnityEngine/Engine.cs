// Plain stand-in for Unity's objects and player loop, not Unity's code: the host builds a scene,
// wakes it (Awake, then Start), then steps its frames.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{

    // The open scene's objects; one taken out of this list is an asset, such as a prefab.
    public static readonly List<GameObject> objects = new List<GameObject>();

    public static void Wake()
    {
        var behaviours = Object.FindObjectsOfType<MonoBehaviour>().Where( behaviour => !behaviour.awoken ).ToList();
        behaviours.ForEach( behaviour => behaviour.awoken = true );
        behaviours.ForEach( behaviour => Call( behaviour, "Awake" ) );
        // Start runs here for disabled behaviours too; Unity calls Start only once a script is
        // enabled.
        behaviours.ForEach( behaviour => Call( behaviour, "Start" ) );
    }

    public static void Step( float deltaTime )
    {
        Time.deltaTime = deltaTime;
        Wake();
        // Skips disabled behaviours but not inactive objects, because SetActive only records a
        // flag; Unity runs no Update on an inactive GameObject.
        foreach ( var behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where( behaviour => behaviour.enabled && objects.Contains( behaviour.gameObject ) ) )
        {
            Call( behaviour, "Update" );
        }
        DG.Tweening.DOTween.Step( deltaTime );
        Input.EndFrame();
    }

    public static void Call( Component component, string method ) => component.GetType().GetMethod( method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes )?.Invoke( component, null );

}

public class Object
{

    private static int instanceCount;
    private readonly int instanceID = ++instanceCount;

    public string name;

    public int GetInstanceID() => instanceID;
    /// <summary>
    /// Removes the object at once and only if it is a GameObject; Unity destroys at the end of the
    /// frame and also destroys components.
    /// </summary>
    public static void Destroy( Object target ) => Engine.objects.Remove( target as GameObject );
    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    /// <summary>
    /// Includes components on inactive objects, which Unity's FindObjectsOfType leaves out by
    /// default.
    /// </summary>
    public static T[] FindObjectsOfType<T>() where T : Object => Engine.objects.SelectMany( gameObject => gameObject.components ).OfType<T>().ToArray();

    // Copies the components' fields; references to the original's parts point at the clone's.
    public static GameObject Instantiate( GameObject original, Transform parent )
    {
        var clone = new GameObject( original.name + "(Clone)" );
        var clones = new Dictionary<object, object> { { original, clone } };
        foreach ( var component in original.components )
        {
            clones[component] = component is Transform ? clone.transform : clone.AddComponent( component.GetType() );
        }
        foreach ( var component in original.components )
        {
            for ( var type = component.GetType(); type != typeof(Component); type = type.BaseType )
            {
                foreach ( var field in type.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ).Where( field => !field.IsInitOnly ) )
                {
                    var value = field.GetValue( component );
                    field.SetValue( clones[component], value != null && clones.TryGetValue( value, out var cloned ) ? cloned : value );
                }
            }
        }
        clone.transform.parent = parent;
        return clone;
    }

}

public class GameObject : Object
{

    internal readonly List<Component> components = new List<Component>();

    public readonly Transform transform;
    public bool activeSelf { get; private set; } = true;

    public GameObject( string name )
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add( this );
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent( typeof(T) );

    public Component AddComponent( System.Type type )
    {
        var component = (Component)System.Activator.CreateInstance( type );
        component.gameObject = this;
        components.Add( component );
        return component;
    }

    public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    public void SetActive( bool value ) => activeSelf = value;
    public static GameObject Find( string name ) => Engine.objects.Find( gameObject => gameObject.name == name );

}

public class Component : Object
{

    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

}

public class Behaviour : Component
{

    public bool enabled = true;

}

public class MonoBehaviour : Behaviour
{

    internal bool awoken;

}

public class Transform : Component
{

    public Vector3 position;
    public Vector3 eulerAngles;
    public Transform parent;

    public int childCount => Engine.objects.Count( gameObject => gameObject.transform.parent == this );

}

public class ScriptableObject : Object
{

    public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();

}
