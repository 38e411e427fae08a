/*
 * Makes the object under the pointer the EventSystem selection through LandingPageAnimator, so
 * hovering and keyboard focus agree.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSelectCheck : MonoBehaviour, IPointerEnterHandler
{
    public LandingPageAnimator landingPage;

    public void OnPointerEnter( PointerEventData eventData )
    {
        if ( eventData.pointerCurrentRaycast.gameObject != null )
        {
            landingPage.SetButton( eventData.pointerCurrentRaycast.gameObject );
        }
    }
}
