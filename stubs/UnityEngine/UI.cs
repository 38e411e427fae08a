// Plain stand-in for Unity's UI components, not Unity's code.
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Button : Behaviour
{

    public readonly UnityEvent onClick = new UnityEvent();

}

public class Image : Behaviour
{

    public Color color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
    public float fillAmount = 1.0f;

}

public class GraphicRaycaster : Behaviour;
