/*
 * Plays the game headless through xUnit: each test loads a scene by build index, then advances it
 * with Scenes.Frame about 30 times per simulated second while driving it with held buttons, an
 * input axis, the pointer target and button clicks, and asserts on controller state, UI and scene
 * objects. Load caches the scene's GameController and UIManager in fields, so Play, State and the
 * asserts read whatever the last Load found. Statics outlive each test instance and are reset in
 * the constructor.
 */
using System.Linq;
using GGJ22.Managment;
using GGJ22.Managment.GameMode;
using GGJ22.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The game's jobs, played through the start's scenes and frames.
public class GameTests
{

    /// <summary>
    /// Set by every Load, and null when the loaded scene holds none, which Load's null check allows
    /// for.
    /// </summary>
    private GameController gameController;
    private UIManager uiManager;

    public GameTests()
    {
        // LandingPage and RoundFlow set the platform flag, Quit sets the quit flag and
        // FishHuntRound sets the axis, so every test must start from false and zero.
        Application.isMobilePlatform = Application.quitRequested = GameController.requestRestart = false;
        Input.SetAxis( "Horizontal", 0.0f );
    }

    private static GameObject Selected => EventSystem.current.currentSelectedGameObject;
    /// <summary>
    /// Valid only after a Load that found a GameController.
    /// </summary>
    private GameState State => gameController.gameStatistics.gameState;

    private static void Run( float seconds, string button = "" )
    {
        Input.Press( button );
        // Runs seconds × 30 frames with any fraction rounded up, so 0.3 gives 9 frames and 0.05
        // gives 2.
        for ( var i = 0; i < seconds * 30.0f; ++i )
        {
            Scenes.Frame();
        }
    }

    /// <summary>
    /// The stub EventSystem fires only a Button's onClick, and only while that EventSystem
    /// component is enabled.
    /// </summary>
    private static void Click( Component button ) => EventSystem.current.Click( button.gameObject );

    private T Load<T>( int scene ) where T : Object
    {
        Scenes.Load( scene );
        gameController = Object.FindObjectOfType<GameController>();
        uiManager = Object.FindObjectOfType<UIManager>();
        // Settings types come straight from the controller when they match T; any other T, such as
        // GameController or Camera, is looked up in the scene.
        return gameController?.gameplaySettings as T ?? Object.FindObjectOfType<T>();
    }

    // A round without prey, ended at the given score.
    private void Play( int scene, int score = 0, string button = "Cancel" )
    {
        // A spawn chance of zero keeps prey out, so the end screen depends only on the score set
        // here.
        Load<GameController>( scene ).gameplaySettings.preyChanceOfSpawn = 0.0f;
        Run( 0.1f );
        gameController.gameStatistics.score = score;
        // The score is set before the button is held, so the summary reads it. The tests expect
        // the default Cancel to end the round, while IngameHud passes Fire1 to keep the round
        // running.
        Run( 0.3f, button );
    }

    [Fact]
    public void LandingPage()
    {
        Application.isMobilePlatform = true;
        var landingPage = Load<LandingPageAnimator>( 0 );
        foreach ( var button in new[] { landingPage.otterButton, landingPage.owlButton } )
        {
            // The stub calls the button's pointer-enter handlers on the next frame. The test
            // expects this to select the button and to make the owl animator faster only when the
            // owl is hovered.
            EventSystem.current.pointerTarget = button.gameObject;
            Run( 0.3f );
            Assert.Equal( ( button.gameObject, button == landingPage.owlButton ), ( Selected, landingPage.owlAnimator.speed > landingPage.otterAnimator.speed ) );
        }
        EventSystem.current.SetSelectedGameObject( null );
        Run( 0.1f );
        // With nothing selected, something must be selected again within 0.1 s. The overlay must
        // also be transparent and, with the mobile flag set, the info button hidden.
        Assert.Equal( ( true, 0.0f, false ), ( Selected != null, landingPage.overlay.color.a, landingPage.infoButton.activeSelf ) );
    }

    [Fact]
    public void StartMode()
    {
        foreach ( var owlFirst in new[] { true, false } )
        {
            var landingPage = Load<LandingPageAnimator>( 0 );
            EventSystem.current.SetSelectedGameObject( ( owlFirst ? landingPage.owlButton : landingPage.otterButton ).gameObject );
            Input.Press( "Submit" );
            Engine.Step( 0.1f );
            // The first choice is submitted through the selected button and the other button is
            // clicked one step later. The expected mode follows the first choice (owl gives
            // MouseHunt, otter gives FishHunt), so the later click must not change it.
            Click( owlFirst ? landingPage.otterButton : landingPage.owlButton );
            Run( 0.1f );
            Assert.Equal( owlFirst ? GameMode.MouseHunt : GameMode.FishHunt, Object.FindObjectOfType<GameController>().gameMode );
        }
    }

    [Fact]
    public void Quit()
    {
        Play( 1 );
        // The fifth summary button requests quit; on the landing page, Cancel does the same.
        Click( uiManager.summaryButtons[4] );
        Assert.True( Application.quitRequested );
        Application.quitRequested = false;
        Load<LandingPageAnimator>( 0 );
        Run( 0.1f, "Cancel" );
        Assert.True( Application.quitRequested );
    }

    [Fact]
    public void MouseHuntRound()
    {
        var settings = Load<MouseHunt_GameplaySettings>( 1 );
        var scene = (MouseHunt_SceneSettings)gameController.sceneSettings;
        settings.gameDuration = 8.0f;
        settings.preySpawnInterval = new MinMaxValue( 0.2f, 0.2f );
        settings.otterEffectRadius = 0.0f;
        // With a single location and a zero otter radius, prey appear only where the owl strikes.
        // Spawning stops after 0.5 s, so one attack scores exactly 1.
        scene.preyLocations = new[] { scene.preyLocations[2] };
        Run( 0.5f );
        settings.preyChanceOfSpawn = 0.0f;
        Run( settings.owlAttackDuration, "Fire1" );
        Assert.Equal( 1, gameController.gameStatistics.score );
        // After the cooldown and the return, plus 0.2 s of slack, the owl is back at the first
        // path point and Fire1 can attack again.
        Run( settings.owlOffScreenCooldown + settings.owlReturnDuration + 0.2f );
        Assert.Equal( scene.owlAttackPath[0].position, scene.owlTransform.position );
        Run( 0.2f, "Fire1" );
        Assert.NotEqual( scene.owlAttackPath[0].position, scene.owlTransform.position );
        // Runs until 8.1 s on the round clock, 0.1 s past the 8 s duration.
        Run( 8.1f - gameController.gameStatistics.currentTime );
        Assert.Equal( GameState.End, State );
    }

    [Fact]
    public void FishHuntRound()
    {
        var settings = Load<FishHunt_GameplaySettings>( 2 );
        var scene = (FishHunt_SceneSettings)gameController.sceneSettings;
        settings.preySpawnInterval = new MinMaxValue( 0.2f, 0.2f );
        settings.preyDuration = 1.5f;
        settings.otterSpeed = new MinMaxValue( 4.0f, 4.0f );
        scene.preyLocations = new[] { scene.preyLocations[0], scene.preyLocations[1] };
        Run( 0.5f );
        settings.preyChanceOfSpawn = 0.0f;
        Input.SetAxis( "Horizontal", 1.0f );
        Run( 4.0f );
        Assert.Equal( ( 1, 0 ), ( gameController.gameStatistics.score, scene.preyPoolTransform.childCount ) );
        // With the axis held right at a fixed speed, the otter must stop exactly at half the
        // playground width. Prey lasting 1.5 s are gone within the 4 s, leaving one catch and an
        // empty pool.
        Assert.Equal( settings.playgroundArea.x / 2.0f, scene.otterTransform.position.x );
    }

    [Fact]
    public void PreySpawning()
    {
        var settings = Load<MouseHunt_GameplaySettings>( 1 );
        var preyPool = gameController.sceneSettings.preyPoolTransform;
        settings.preySpawnInterval = new MinMaxValue( 0.1f, 0.1f );
        settings.preyChanceOfSpawn = settings.otterEffectRadius = 0.0f;
        Run( 1.0f );
        Assert.Equal( 0, preyPool.childCount );
        settings.preyChanceOfSpawn = 1.0f;
        Run( 1.0f );
        // A 0.1 s interval would allow about 10 spawns in a second, yet the pool must stay at 4
        // while spawnOnlyWhenLocationFree holds.
        Assert.Equal( 4, preyPool.childCount );
        settings.spawnOnlyWhenLocationFree = false;
        Run( 0.5f );
        Assert.True( preyPool.childCount > 4 );
        // Cancel ends the round and must empty the pool.
        Run( 0.1f, "Cancel" );
        Assert.Equal( 0, preyPool.childCount );
    }

    [Fact]
    public void RoundFlow()
    {
        Play( 2 );
        Assert.Equal( GameState.End, State );
        Run( 0.2f, "Submit" );
        // Submit on the end screen must reload scene 2 and restart the round clock, so under 0.2 s
        // have passed.
        Assert.Equal( ( GameState.Game, 2, true ), ( State, Scenes.current, gameController.gameStatistics.currentTime < 0.2f ) );
        // The Stop button works where the event system is on during a round.
        Application.isMobilePlatform = true;
        Run( 0.1f );
        Click( uiManager.exitButton );
        Run( 0.1f );
        Assert.Equal( GameState.End, State );
    }

    [Fact]
    public void IngameHud()
    {
        Play( 1, 7, "Fire1" );
        Run( 1.6f, "Fire1" );
        // About 2 s in (0.4 s from Play, then 1.6 s), the input hint is fully shown; by 2.6 s it
        // must have faded out.
        Assert.Equal( ( "7", 1.0f, 0.03 ), ( uiManager.scoreText.text, uiManager.inputInfo.alpha, System.Math.Round( uiManager.timeImage.fillAmount, 2 ) ) );
        Run( 0.6f, "Fire1" );
        Assert.Equal( 0.0f, uiManager.inputInfo.alpha );
    }

    [Fact]
    public void Summary()
    {
        Play( 2, 12 );
        Assert.StartsWith( "Otter is full with 1.20kg.", uiManager.summaryFoodInfoText.text );
        // A score of 12 must read as 1.20kg, with the first summary button selected.
        Assert.Equal( ( "12", uiManager.summaryButtons[0].gameObject ), ( uiManager.summaryScoreText.text, Selected ) );
        EventSystem.current.pointerTarget = uiManager.summaryButtons[1].gameObject;
        Run( 0.1f );
        // Hovering over another button clears the selection rather than moving it.
        Assert.Null( Selected );
        Play( 2 );
        Assert.StartsWith( "Otter is still hungry", uiManager.summaryFoodInfoText.text );
    }

    [Fact]
    public void CreditsAndControls()
    {
        Play( 1 );
        Click( uiManager.summaryButtons[2] );
        Run( 0.1f );
        // Opening credits hides the summary and gives the credits button focus; Cancel then closes
        // credits.
        Assert.Equal( ( false, uiManager.creditsButton.gameObject, "1.0" ), ( uiManager.summaryPanel.enabled, Selected, uiManager.versionNumber.text ) );
        Run( 0.1f, "Cancel" );
        Click( uiManager.summaryButtons[3] );
        Run( 0.1f );
        Assert.Equal( ( false, uiManager.controlsButton.gameObject ), ( uiManager.creditsPanel.enabled, Selected ) );
        Run( 0.1f, "Submit" );
        // Submit on the controls panel returns to the summary.
        Assert.Equal( ( false, true ), ( uiManager.controlsPanel.enabled, uiManager.summaryPanel.enabled ) );
    }

    [Fact]
    public void CameraFit()
    {
        // Aspect times size is about 8.9 in both cases (4/3 × 6.67 and 1.5 × 5.93), so the
        // half-width stays fixed. The comparison is exact, so the size must come out as these
        // two-decimal floats.
        foreach ( var ( aspect, orthographicSize ) in new[] { ( 4.0f / 3.0f, 6.67f ), ( 1.5f, 5.93f ) } )
        {
            Scenes.aspect = aspect;
            Assert.Equal( orthographicSize, Load<Camera>( 1 ).orthographicSize );
        }
    }

    [Fact]
    public void AnimatorHelpers()
    {
        var settings = Load<MouseHunt_GameplaySettings>( 1 );
        settings.preySpawnInterval = new MinMaxValue( 0.1f, 0.1f );
        settings.otterEffectRadius = 0.0f;
        Run( 0.5f );
        // After 0.5 s of spawning, the AnimatorOffset components must hold exactly 4 distinct
        // Offset values.
        Assert.Equal( 4, Object.FindObjectsOfType<AnimatorOffset>().Select( offset => offset.GetComponent<Animator>().GetFloat( "Offset" ) ).Distinct().Count() );
        var animatorParameter = new GameObject( "Owl" ).AddComponent<AnimatorParameter>();
        var animator = animatorParameter.gameObject.AddComponent<Animator>();
        Run( 0.1f );
        var calls = 0;
        animatorParameter.SetTrigger( "Attack", () => animatorParameter.SetTrigger( "Return", () => ++calls ) );
        for ( var end = 0; end < 3; ++end )
        {
            animatorParameter.OnAnimationEnd();
        }
        // Each animation end must run the pending callback once: the first sets Return, the second
        // counts, and the third runs nothing, so calls stays 1.
        Assert.Equal( ( 1.0f, 1 ), ( animator.GetFloat( "Attack" ), calls ) );
    }

    [Fact]
    public void EditorGizmos()
    {
        var console = System.Console.Out;
        var output = new System.IO.StringWriter();
        System.Console.SetOut( output );
        Engine.Call( Load<GameController>( 1 ), "OnDrawGizmos" );
        // Console.Out is process-wide, so it is restored before asserting. The expected text
        // relies on the stub Vector3 format, which drops trailing zeros.
        System.Console.SetOut( console );
        Assert.Contains( "gizmo: line (-7, 3, 0) to (0, -1.5, 0)", output.ToString() );
    }

}
