/*
 * Builds every scene in code and runs it frame by frame. Load empties the engine's object list,
 * adds an EventSystem and then the landing page (index 0), the mouse hunt (1) or the fish hunt
 * (any other index), and wakes everything at once. Frame steps 1/30 s and loads whatever scene
 * index that step asked SceneManager for. Hunt creates the settings assets and scene objects,
 * wires the buttons to UIManager and SceneLoader, and hands the same settings and statistics
 * objects to the GameController. Fill uses reflection to set every reference a script leaves
 * empty.
 */
using System.Linq;
using GGJ22.Audio;
using GGJ22.Managment;
using GGJ22.Managment.GameMode;
using GGJ22.States;
using GGJ22.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine's part: the scenes as the editor holds them, built in code, and the frames that run
// them. There is no art: plain objects stand for sprites and clips.
public static class Scenes
{

    /// <summary>
    /// Used only when a hunt scene builds its camera; Program may overwrite it from its first
    /// argument before the first Load.
    /// </summary>
    public static float aspect = 16.0f / 9.0f;
    public static int current;

    public static void Load( int index )
    {
        // Clearing first drops the previous scene, because FindObjectsOfType, GameObject.Find and
        // the update loop all search only this list.
        Engine.objects.Clear();
        current = index;
        Application.version = "1.0";
        Add<EventSystem>( "EventSystem" );
        if ( index == 0 )
        {
            LandingPage();
        }
        else
        {
            Hunt( index == 1 ? GameMode.MouseHunt : GameMode.FishHunt );
        }
        // Waking only after the whole scene is built means every Awake and Start already sees the
        // references that Fill and the code above set.
        Engine.Wake();
    }

    // One frame of 1/30 s, then the scene it asked for.
    public static void Frame()
    {
        Engine.Step( 1.0f / 30.0f );
        var requested = SceneManager.requestedIndex;
        // The request is cleared before Load so the new scene starts with no pending request; -1
        // means none.
        SceneManager.requestedIndex = -1;
        if ( requested >= 0 )
        {
            Load( requested );
        }
    }

    private static void LandingPage()
    {
        var sceneLoader = Add<SceneLoader>( "SceneLoader" );
        // Fill creates the owl and otter buttons and the animators, so the listeners below have
        // objects to attach to.
        var landingPage = Fill( Add<LandingPageAnimator>( "LandingPage" ) );
        landingPage.infoButton = new GameObject( "infoButton" );
        // The owl button opens scene 1, the mouse hunt; the otter button opens scene 2, which Load
        // builds as the fish hunt.
        landingPage.owlButton.onClick.AddListener( () => sceneLoader.LoadScene( 1 ) );
        landingPage.otterButton.onClick.AddListener( () => sceneLoader.LoadScene( 2 ) );
        landingPage.owlButton.gameObject.AddComponent<ButtonSelectCheck>().landingPage = landingPage;
        landingPage.otterButton.gameObject.AddComponent<ButtonSelectCheck>().landingPage = landingPage;
    }

    private static void Hunt( GameMode gameMode )
    {
        var cameraAdjuster = Add<CameraAdjuster>( "Main Camera" );
        cameraAdjuster.camera = cameraAdjuster.gameObject.AddComponent<Camera>();
        cameraAdjuster.camera.aspect = aspect;
        cameraAdjuster.aspect43 = 6.67f;
        cameraAdjuster.aspect32 = 5.93f;

        BaseGameplaySettings gameplaySettings;
        BaseSceneSettings sceneSettings;
        if ( gameMode == GameMode.MouseHunt )
        {
            var settings = ScriptableObject.CreateInstance<MouseHunt_GameplaySettings>();
            settings.preditorName = "Owl";
            settings.preyName = "Mouse";
            settings.preyToDayFactor = 0.03f;
            settings.foodPerDayPreditor = 0.15f;
            settings.owlDimension = new Rect( -0.5f, -0.5f, 1.0f, 1.0f );
            settings.owlClawOffset = new Vector3( 0.0f, -0.5f, 0.0f );
            settings.otterEffectRadius = 1.0f;
            settings.otterSpeed = new MinMaxValue( 1.0f, 2.0f );

            var scene = Add<MouseHunt_SceneSettings>( "SceneSettings" );
            // Values are read as x,y pairs: four prey locations (-3,-3), (-1,-2), (0,-2) and
            // (3,-3); the attack path runs (-7,3), (0,-1.5), (10,6) and the return path runs
            // (-10,6) back to (-7,3), the attack's start.
            scene.preyLocations = Points( "Location", -3.0f, -3.0f, -1.0f, -2.0f, 0.0f, -2.0f, 3.0f, -3.0f );
            scene.owlAttackPath = Points( "AttackPath", -7.0f, 3.0f, 0.0f, -1.5f, 10.0f, 6.0f );
            scene.owlReturnPath = Points( "ReturnPath", -10.0f, 6.0f, -7.0f, 3.0f );
            gameplaySettings = settings;
            sceneSettings = scene;
        }
        else
        {
            var settings = ScriptableObject.CreateInstance<FishHunt_GameplaySettings>();
            settings.preditorName = "Otter";
            settings.preyName = "Fish";
            // The fish hunt centres this 16 by 9 area on the origin, so the otter is kept within x
            // ±8 and y ±4.5.
            settings.playgroundArea = new Vector2( 16.0f, 9.0f );
            settings.otterSpeed = new MinMaxValue( 3.0f, 5.0f );

            var scene = Add<FishHunt_SceneSettings>( "SceneSettings" );
            scene.preyLocations = Points( "Location", 3.0f, 0.0f, -4.0f, -2.0f, 5.0f, 3.0f, -2.0f, 3.0f );
            scene.owlTransform = Points( "owlTransform", -6.0f, 3.5f )[0];
            gameplaySettings = settings;
            sceneSettings = scene;
        }

        gameplaySettings.preyDimension = new Vector2( 0.5f, 0.5f );
        // The prey object is named after preyName, so Fill below names its sound clip "Mouse" or
        // "Fish" and playing it prints that name.
        var preyPrefab = gameplaySettings.preyPrefab = Add<AnimatorOffset>( gameplaySettings.preyName ).gameObject;
        preyPrefab.AddComponent<Animator>();
        var preySFXObject = preyPrefab.AddComponent<SFXObject>();
        // The audio source is set before Fill, and Fill touches only empty fields, so this source
        // is kept.
        preySFXObject.audioSource = preyPrefab.AddComponent<AudioSource>();
        Fill( preySFXObject );
        // Once it leaves Engine.objects the prefab is an asset: it gets no Awake or Update and no
        // search finds it, but Instantiate still copies it.
        Engine.objects.Remove( preyPrefab );
        // The camera is set before Fill so Fill does not give the scene settings a second camera.
        sceneSettings.camera = cameraAdjuster.camera;
        Fill( sceneSettings );

        // The UIManager updates before the GameController, so it sees each round's Init.
        var gameStatistics = ScriptableObject.CreateInstance<GameStatistics>();
        var sceneLoader = Add<SceneLoader>( "SceneLoader" );
        var uiManager = Add<UIManager>( "UIManager" );
        uiManager.gameStatistics = gameStatistics;
        uiManager.gameplaySettings = gameplaySettings;
        Fill( uiManager );
        // This runs after Fill, so every canvas created for the UIManager starts disabled.
        foreach ( var canvas in Object.FindObjectsOfType<Canvas>() )
        {
            canvas.enabled = false;
        }
        uiManager.exitButton.onClick.AddListener( uiManager.Stop );
        uiManager.creditsButton.onClick.AddListener( () => uiManager.ShowCredits( false ) );
        uiManager.controlsButton.onClick.AddListener( () => uiManager.ShowControls( false ) );
        uiManager.summaryButtons = new[]
        {
            AddButton( "Restart", uiManager.Restart ),
            AddButton( "Menu", () => sceneLoader.LoadScene( 0 ) ),
            AddButton( "Credits", () => uiManager.ShowCredits( true ) ),
            AddButton( "Controls", () => uiManager.ShowControls( true ) ),
            AddButton( "Quit", uiManager.Quit ),
        };

        // Adding the GameController after the UIManager places it later in Engine.objects, and
        // that order decides the order of Update calls.
        var gameController = Add<GameController>( "GameController" );
        gameController.gameMode = gameMode;
        gameController.sceneSettings = sceneSettings;
        gameController.gameplaySettings = gameplaySettings;
        gameController.gameStatistics = gameStatistics;
    }

    private static T Add<T>( string name ) where T : Component
    {
        var gameObject = new GameObject( name );
        // GetComponent comes first because the GameObject constructor already adds a Transform;
        // Add<Transform> in Points returns that one instead of adding a second.
        return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
    }

    private static Transform[] Points( string name, params float[] positions )
    {
        // Each pair gives one point, so six values give three points and an odd last value is
        // ignored.
        var points = new Transform[positions.Length / 2];
        for ( var i = 0; i < points.Length; ++i )
        {
            points[i] = Add<Transform>( name );
            points[i].position = new Vector3( positions[2 * i], positions[2 * i + 1], 0.0f );
        }
        return points;
    }

    private static Button AddButton( string name, UnityAction onClick )
    {
        var button = Add<Button>( name );
        button.onClick.AddListener( onClick );
        return button;
    }

    // Gives each empty reference of the game's script an object of its own, named after the field.
    private static T Fill<T>( T script ) where T : Component
    {
        // Fields declared by engine classes are skipped. Otherwise a filled Transform would get a
        // new Transform for its empty parent field, that one another, and the recursion would
        // never end.
        foreach ( var field in script.GetType().GetFields().Where( field => field.GetValue( script ) == null && field.DeclaringType.Namespace != "UnityEngine" ) )
        {
            if ( field.FieldType.IsSubclassOf( typeof(Component) ) )
            {
                // The new component is filled in turn, so scripts created for empty fields get
                // their own references too.
                field.SetValue( script, Fill( new GameObject( field.Name ).AddComponent( field.FieldType ) ) );
            }
            else if ( field.FieldType == typeof(AudioClip[]) )
            {
                // Each empty clip array gets one clip named after the script's object, so each
                // sound printed names its source.
                field.SetValue( script, new[] { new AudioClip { name = script.gameObject.name } } );
            }
        }
        return script;
    }

}
