/*
 * Names three phases of a round: Init, Game and End.
 */
namespace GGJ22.Managment.GameMode
{
    public enum GameState
    {
        Init,
        Game,
        End,
    }
}
