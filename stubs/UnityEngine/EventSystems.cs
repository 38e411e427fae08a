// Plain stand-in for Unity's event system, not Unity's code: the host moves the pointer and clicks.
using UnityEngine.UI;

namespace UnityEngine.EventSystems;

public interface IPointerEnterHandler
{

    void OnPointerEnter( PointerEventData eventData );

}

public record struct RaycastResult( GameObject gameObject );

public record PointerEventData( RaycastResult pointerCurrentRaycast );

public class EventSystem : MonoBehaviour
{

    public static EventSystem current { get; private set; }

    public GameObject currentSelectedGameObject { get; private set; }
    // Set by the host: the object under the pointer, null while it is off the UI.
    public GameObject pointerTarget;
    private GameObject pointerEntered;

    private void Awake()
    {
        current = this;
    }

    private void Update()
    {
        if ( pointerTarget != pointerEntered && ( pointerEntered = pointerTarget ) != null )
        {
            foreach ( var handler in pointerTarget.GetComponents<IPointerEnterHandler>() )
            {
                handler.OnPointerEnter( new PointerEventData( new RaycastResult( pointerTarget ) ) );
            }
        }
        if ( Input.GetButtonDown( "Submit" ) )
        {
            Click( currentSelectedGameObject );
        }
    }

    public void SetSelectedGameObject( GameObject selected ) => currentSelectedGameObject = selected;
    public bool IsPointerOverGameObject() => pointerTarget != null;

    public void Click( GameObject target )
    {
        if ( enabled )
        {
            target?.GetComponent<Button>()?.onClick.Invoke();
        }
    }

}
