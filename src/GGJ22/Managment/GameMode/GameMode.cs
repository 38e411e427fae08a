/*
 * Names the two hunts; Scenes builds MouseHunt for scene 1 and FishHunt otherwise.
 */
namespace GGJ22.Managment.GameMode
{
    public enum GameMode
    {
        MouseHunt,
        FishHunt,
    }
}
