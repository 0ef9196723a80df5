// Stand-in for the game's camera state (not the game's code).
namespace Mafi.Core.UiState
{
    public struct CameraPose
    {
        /// <summary>The camera's distance from the point it orbits (its zoom).</summary>
        public RelTile1f OrbitRadius;
    }
}
