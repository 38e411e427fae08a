/*
 * Drives one match through an Init, Game and End state machine each frame, handing play to a game
 * mode object built from the gameMode field. Awake builds the mode and sets Init; Update then
 * calls Initialize once, calls Loop every frame until the mode reports finished, Cancel is pressed
 * or a stop is requested, then calls Deinitialize and waits in End until a restart is requested.
 * The static flags let UI code request a stop or restart without a reference, and the current
 * state is copied into the shared GameStatistics asset for the UI to read.
 */
using GGJ22.States;
using UnityEngine;

namespace GGJ22.Managment.GameMode
{
    public class GameController : MonoBehaviour
    {

        /// <summary>
        /// Static, so one flag is shared by every GameController; each flag is cleared when acted
        /// on.
        /// </summary>
        public static bool requestRestart = false;
        public static bool requestStop = false;
        public GameMode gameMode;

        public BaseSceneSettings sceneSettings;
        public BaseGameplaySettings gameplaySettings;
        public GameStatistics gameStatistics;


        private GameState gameState;
        private BaseGameMode gameModeReference = null;

        private void Awake()
        {
            CreateGameMode();
            gameState = GameState.Init;
        }

        private void CreateGameMode()
        {
            switch ( gameMode )
            {
                case GameMode.MouseHunt:

                    gameModeReference = new MouseHuntGameMode( 
                        sceneSettings, 
                        gameplaySettings,
                        gameStatistics
                    );
                    break;

                case GameMode.FishHunt:

                    gameModeReference = new FishHuntGameMode( 
                        sceneSettings, 
                        gameplaySettings, 
                        gameStatistics 
                    );
                    break;

            }
        }

        public void StartGame()
        {
            gameState = GameState.Init;
        }

        private void Update()
        {
            switch ( gameState )
            {
                case GameState.Init:
                    gameModeReference.Initialize();
                
                    gameState = GameState.Game;
                    // Clearing here drops a stop requested before play began.
                    requestStop = false;
                    break;

                case GameState.Game:

                    gameModeReference.Loop( Time.deltaTime );

                    if ( gameModeReference.IsFinished() || Input.GetButtonDown( "Cancel" ) || requestStop )
                    {
                        gameModeReference.Deinitialize();

                        gameState = GameState.End;
                        requestStop = false;
                    }
                    break;

                case GameState.End:

                    if ( requestRestart )
                    {
                        gameState = GameState.Init;
                        requestRestart = false;
                        requestStop = false;
                    }
                    break;
            }

            gameStatistics.gameState = gameState;
        }

        private void OnDrawGizmos()
        {
            if ( !Application.isPlaying )
            {
                // In edit mode Awake has not run, so the mode is built here to have something to
                // draw.
                CreateGameMode();
            }

            gameModeReference.DrawGizmos( sceneSettings, gameplaySettings );
        }

        public static void Stop()
        {
            requestStop = true;
        }

        public static void Restart()
        {
            requestRestart = true;
        }

        public static void Quit()
        {
            Application.Quit();
        }

    }
}
