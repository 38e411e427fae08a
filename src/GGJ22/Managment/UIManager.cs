/*
 * Each frame shows the panels that match the game state read from GameStatistics. During Init
 * everything is hidden and input is blocked; during Game the score, time bar and input hint
 * update; at End the credits or controls panel, or else the summary with a score-to-food message,
 * is shown. At End it also keeps focus on a summary button unless the pointer is over UI, and it
 * forwards button actions to GameController's static Stop, Restart and Quit.
 */
using DG.Tweening;
using GGJ22.Managment.GameMode;
using GGJ22.States;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GGJ22.Managment
{

    public class UIManager : MonoBehaviour
    {

        #region General

        [Header("General")]
        public GameStatistics gameStatistics = null;
        public BaseGameplaySettings gameplaySettings;
        public Image overlay = null;

        #endregion

        #region Ingame Panel

        [Header("Ingame Panel")]
        public Canvas ingamePanel = null;
        public GraphicRaycaster ingameRaycaster = null;

        public TextMeshProUGUI scoreText;
        public Image timeImage;
        public CanvasGroup inputInfo;

        #endregion

        #region Summary Panel

        [Header("Summary Panel")]
        public Canvas summaryPanel = null;
        public GraphicRaycaster summaryRaycaster = null;

        public TextMeshProUGUI summaryScoreText;
        public TextMeshProUGUI summaryFoodInfoText;
        public Button[] summaryButtons;

        #endregion

        #region Credits Panel

        [Header("Credits Panel")]
        public Canvas creditsPanel = null;
        public GraphicRaycaster creditsRaycaster = null;

        public TextMeshProUGUI versionNumber;

        #endregion

        #region Controls Panel
        
        [Header("Controls Panel")]
        public Canvas controlsPanel = null;
        public GraphicRaycaster controlsRaycaster = null;
        
        #endregion

        #region Buttons
        
        [Header("Buttons")]
        public Button controlsButton;
        public Button creditsButton;
        public Button exitButton;
        
        #endregion

        private EventSystem eventSystem;

        private bool creditsActive = false;
        private bool controlsActive = false;
        /// <summary>
        /// Seconds of summary frames during which button selection is skipped; it is set to 0.2 on
        /// every Init frame.
        /// </summary>
        private float eventsystemUnblockTime = 0.0f;

        private void Awake()
        {
            eventSystem = EventSystem.current;
            
            if ( !Application.isEditor )
            {
                // Outside the editor the overlay starts fully opaque and fades to clear over half
                // a second.
                overlay.color = new Color( overlay.color.r, overlay.color.g, overlay.color.b, 1.0f );
                overlay.DOFade( 0.0f, 0.5f );
            }

            versionNumber.text = Application.version;

            if ( Application.isMobilePlatform )
            {
                // On mobile the input hint object is deactivated, and the EventSystem is also
                // switched on during play.
                inputInfo.gameObject.SetActive( false );
            }
        }

        private void Update()
        {
            if ( gameStatistics.gameState == GameState.Init )
            {
                ingamePanel.enabled = summaryPanel.enabled = creditsPanel.enabled = false;
                // No UI input is processed during Init; input comes back at End, or during Game on
                // mobile only.
                eventSystem.enabled = false;
                eventsystemUnblockTime = 0.2f;
            }
            else if( gameStatistics.gameState == GameState.Game )
            {
                summaryPanel.enabled = creditsPanel.enabled = false;
                ingamePanel.enabled = true;

                if ( Application.isMobilePlatform )
                {
                    eventSystem.enabled = true;
                }

                scoreText.text = string.Format( "{0}", gameStatistics.score );
                // For example, 15 of 60 seconds fills a quarter of the bar.
                timeImage.fillAmount = Mathf.Clamp01( gameStatistics.currentTime / gameStatistics.duration );

                // The hint fades out after three presses and back in if the count drops below
                // three; the alpha checks keep a fade from restarting every frame while one is
                // running.
                if ( gameStatistics.inputPressed > 2 && inputInfo.alpha > 0.99f )
                {
                    inputInfo.DOFade( 0.0f, 0.5f );
                }
                else if( gameStatistics.inputPressed < 3 && inputInfo.alpha < 0.01f )
                {
                    inputInfo.DOFade( 1.0f, 0.5f );
                }


            }
            else if( gameStatistics.gameState == GameState.End )
            {
                ingamePanel.enabled = false;
                eventSystem.enabled = true;
                
                // While credits or controls are open, the summary is hidden and focus is held on
                // that panel's button every frame; Cancel closes both.
                if ( creditsActive || controlsActive )
                {
                    ingamePanel.enabled = false;
                    summaryPanel.enabled = false;

                    if ( creditsActive )
                    {
                        creditsPanel.enabled = true;
                        eventSystem.SetSelectedGameObject( creditsButton.gameObject );
                    }
                    else if ( controlsActive )
                    {
                        controlsPanel.enabled = true;
                        eventSystem.SetSelectedGameObject( controlsButton.gameObject );
                    }

                    if ( Input.GetButtonDown( "Cancel" ) )
                    {
                        ShowCredits( false );
                        ShowControls( false );
                    }
                }
                else
                {
                    creditsPanel.enabled = false;
                    controlsPanel.enabled = false;
                    summaryPanel.enabled = true;

                    summaryScoreText.text = string.Format( "{0}", gameStatistics.score );

                    // Example: score 25 with preyToDayFactor 0.1 gives 2.5 kg; with
                    // foodPerDayPreditor 1 the foodFactor is 2.5 and preyPerDay is 10.
                    var preyWeight = gameStatistics.score * gameplaySettings.preyToDayFactor;
                    var foodFactor = preyWeight/( gameplaySettings.foodPerDayPreditor );

                    var preyPerDay = gameplaySettings.foodPerDayPreditor/gameplaySettings.preyToDayFactor;

                    // The full message needs at least one prey and a weight that reaches one
                    // predator's daily food; otherwise the hungry message is built from the same
                    // arguments.
                    if ( gameStatistics.score > 0 && preyWeight >= gameplaySettings.foodPerDayPreditor )
                    {
                        // Placeholders: {0} prey name, {1} foodFactor, {2} predator name, {3}
                        // daily food, {4} weight, {5} prey per day.
                        summaryFoodInfoText.text = string.Format( "{2} is full with {4}kg.\r\nThat is enough for {1}x {2}!\r\n(One {2} eats ~{3}kg / {5}x {0} per day)", 
                                gameplaySettings.preyName, 
                                foodFactor.ToString( "0.00" ),
                                gameplaySettings.preditorName, 
                                gameplaySettings.foodPerDayPreditor,
                                preyWeight.ToString( "0.00" ), 
                                preyPerDay.ToString( "0" )
                        );
                    }
                    else
                    {
                        summaryFoodInfoText.text = string.Format("{2} is still hungry, try again!\r\nYou hunted {4}kg.\r\n(One {2} eats ~{3}kg / ~{5}x {0} per day)",
                                gameplaySettings.preyName,
                                foodFactor.ToString( "0.00" ),
                                gameplaySettings.preditorName,
                                gameplaySettings.foodPerDayPreditor,
                                preyWeight.ToString( "0.00" ),
                                preyPerDay.ToString( "0" )
                        );
                    }

                    // Block all events for a really short time, to avoid instant selection and false events.
                    if ( eventsystemUnblockTime > 0.0f )
                    {
                        // The countdown only runs on summary frames, and the return skips the
                        // selection logic below until it reaches zero.
                        eventsystemUnblockTime -= Time.deltaTime;
                        return;
                    }

                    var buttonIsSelected = false;

                    if ( eventSystem.IsPointerOverGameObject() )
                    {
                        // Clearing the selection while the pointer is over UI also skips the
                        // refocus below for this frame.
                        eventSystem.SetSelectedGameObject( null );
                        return;
                    }

                    if ( eventSystem.currentSelectedGameObject != null )
                    {
                        for(int i=0;i< summaryButtons.Length;++i )
                        {
                            if ( summaryButtons[i].gameObject.GetInstanceID() == eventSystem.currentSelectedGameObject.GetInstanceID() )
                            {
                                buttonIsSelected = true;
                                break;
                            }
                        }
                    }
                    // If nothing is selected, or focus is on something other than a summary
                    // button, the first summary button gets focus, so summaryButtons must not be
                    // empty.
                    if ( !buttonIsSelected )
                    {
                        eventSystem.SetSelectedGameObject( summaryButtons[0].gameObject );
                    }
                }
            }

        }

        /// <summary>
        /// Only sets a flag; Update applies it to the panels while in the End state.
        /// </summary>
        public void ShowCredits( bool show )
        {
            creditsActive = show;
        }

        public void ShowControls( bool show )
        {
            controlsActive = show;
        }

        public void Stop()
        {
            GameController.Stop();
        }

        public void Restart()
        {
            GameController.Restart();
        }

        public void Quit()
        {
            GameController.Quit();
        }

    }
}
