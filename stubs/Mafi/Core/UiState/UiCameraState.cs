// Stand-in for the game's camera state (not the game's code).
namespace Mafi.Core.UiState
{
    public class UiCameraState
    {
        public CameraPose CameraPose;
    }
}
