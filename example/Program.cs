// The start: runs the scenes, reading one command a line and printing what the screen shows.
using System.Globalization;
using System.Linq;
using GGJ22.Managment;
using GGJ22.Managment.GameMode;
using UnityEngine;
using UnityEngine.EventSystems;

if ( args.Length > 0 )
{
    // A first argument such as 4:3 sets the hunt camera's aspect, here 1.33; the invariant culture
    // keeps a dot as the decimal point in every locale.
    var ratio = args[0].Split( ':' ).Select( side => float.Parse( side, CultureInfo.InvariantCulture ) ).ToArray();
    Scenes.aspect = ratio[0] / ratio[1];
}

Scenes.Load( 0 );
Show();
string line;
// Input ends either at the end of the stream or once the game asks to quit.
while ( !Application.quitRequested && ( line = System.Console.ReadLine() ) != null )
{
    // The appended empty word makes words[1] exist even for a command given alone.
    var words = line.Split( ' ', System.StringSplitOptions.RemoveEmptyEntries ).Append( "" ).ToArray();
    var target = GameObject.Find( words[1] );
    switch ( words[0] )
    {
        case "frames":
            // Stops early once the game asks to quit.
            for ( var i = int.Parse( words[1] ); i > 0 && !Application.quitRequested; --i )
            {
                Scenes.Frame();
            }
            break;

        case "press":
            Input.Press( words[1] );
            break;

        case "axis":
            Input.SetAxis( words[1], float.Parse( words[2], CultureInfo.InvariantCulture ) );
            break;

        case "hover":
            EventSystem.current.pointerTarget = target;
            break;

        case "click":
            EventSystem.current.Click( target );
            break;

        case "gizmos":
            Engine.Call( Object.FindObjectOfType<GameController>(), "OnDrawGizmos" );
            break;

        default:
            System.Console.WriteLine( "commands: frames N, press BUTTON, axis NAME VALUE, hover [NAME], click NAME, gizmos" );
            break;
    }
    Show();
}
System.Console.WriteLine( Application.quitRequested ? "the game quit" : "input ended" );

static void Show()
{
    var canvases = Object.FindObjectsOfType<Canvas>().Where( canvas => canvas.enabled ).Select( canvas => canvas.gameObject.name );
    System.Console.WriteLine( $"scene {Scenes.current}, selected: {EventSystem.current.currentSelectedGameObject?.name}, canvases on: {string.Join( " ", canvases )}" );
    var landingPage = Object.FindObjectOfType<LandingPageAnimator>();
    var uiManager = Object.FindObjectOfType<UIManager>();
    // The landing page has no UIManager, so it prints its own line and stops there.
    if ( landingPage != null )
    {
        System.Console.WriteLine( $"  animator speed owl {landingPage.owlAnimator.speed}, otter {landingPage.otterAnimator.speed}; overlay alpha {landingPage.overlay.color.a:0.00}" );
        return;
    }
    System.Console.WriteLine( $"  state {uiManager.gameStatistics.gameState}, score {uiManager.scoreText.text}, time {uiManager.timeImage.fillAmount:0.00}, controls hint {uiManager.inputInfo.alpha:0.00}, camera size {Camera.main.orthographicSize}" );
    if ( uiManager.summaryPanel.enabled )
    {
        System.Console.WriteLine( $"  summary: {uiManager.summaryScoreText.text} | {uiManager.summaryFoodInfoText.text.Replace( "\r\n", " " )}" );
    }
}
