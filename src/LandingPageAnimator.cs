/*
 * Drives the landing page: whenever nothing is selected, the otter or owl button is picked at
 * random, and only the selected character's animator plays. Outside the editor the overlay fades
 * from opaque to clear, the info button is hidden on mobile, and holding Cancel quits.
 * ButtonSelectCheck calls SetButton so that hovering with the pointer moves the selection.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using GGJ22.Managment.GameMode;

public class LandingPageAnimator : MonoBehaviour
{

    public Animator otterAnimator;
    public Animator owlAnimator;

    public Button otterButton;
    public Button owlButton;

    public GameObject infoButton;

    public Image overlay;

    private EventSystem eventSystem;

    void Start()
    {
        eventSystem = EventSystem.current;
        eventSystem.SetSelectedGameObject( ( Random.Range( 0, 2 ) == 0 ) ? otterButton.gameObject : owlButton.gameObject  );

        if ( !Application.isEditor )
        {
            overlay.color = new Color( overlay.color.r, overlay.color.g, overlay.color.b, 1.0f );
            overlay.DOFade( 0.0f, 0.5f );
        }
        // Hide Info button on mobile devices.
        if ( Application.isMobilePlatform )
        {
            infoButton.SetActive( false );
        }
    }

    void Update()
    {
        // Speed 0 freezes the other animator on its current frame rather than resetting it.
        otterAnimator.speed = ( eventSystem.currentSelectedGameObject == otterButton.gameObject ) ? 1.0f : 0.0f;
        owlAnimator.speed =( eventSystem.currentSelectedGameObject == owlButton.gameObject ) ? 1.0f : 0.0f;

        if ( eventSystem.currentSelectedGameObject == null )
        {
            eventSystem.SetSelectedGameObject( ( Random.Range( 0, 2 ) == 0 ) ? otterButton.gameObject : owlButton.gameObject  );
        }

        if ( Input.GetButton( "Cancel" ) )
        {
            Quit();
        }
    }

    public void SetButton( GameObject button )
    {
        eventSystem.SetSelectedGameObject( button );
    }

    public void Quit()
    {
        GameController.Quit();
    }

}
