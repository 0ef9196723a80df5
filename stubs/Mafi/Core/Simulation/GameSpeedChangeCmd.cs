// Stand-in for the game's simulation (not the game's code).
namespace Mafi.Core.Simulation
{
    /// <summary>Sets the simulation speed multiplier.</summary>
    public class GameSpeedChangeCmd : Mafi.Core.Input.InputCommand
    {
        public readonly int NewSpeedMult;

        public GameSpeedChangeCmd(int newSpeedMult)
        {
            NewSpeedMult = newSpeedMult;
        }

        public override string ToString() => $"GameSpeedChangeCmd({NewSpeedMult})";
    }
}
