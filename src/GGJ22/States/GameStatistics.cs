/*
 * Asset used as shared runtime state: GameController writes the current state into it every frame,
 * and UIManager reads the score, time, duration, state and input count from it to drive the
 * panels.
 */
using GGJ22.Managment.GameMode;
using UnityEngine;

namespace GGJ22.States
{
    [CreateAssetMenu(fileName = "GameStatistics", menuName = "ScriptableObjects/GameStatistics", order = 1)]
    public class GameStatistics : ScriptableObject
    {

        #region Enumerations

        public enum GameStatistic
        {
            Score,
        };

        #endregion

        #region Properties

        public int score { get; set; }
        public float currentTime { get; set; }
        public float duration { get; set; }
        public GameState gameState { get; set; }

        public int inputPressed { get; set; }

        #endregion

        /// <summary>
        /// Leaves gameState unchanged.
        /// </summary>
        public void Reset()
        {
            score = 0;
            currentTime = 0.0f;
            duration = 0.0f;
            inputPressed = 0;
        }

    }
}
