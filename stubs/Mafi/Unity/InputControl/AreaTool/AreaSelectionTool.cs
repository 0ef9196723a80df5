// Stand-in for the game's area tool (not the game's code): the longest edge a dragged area may have.
namespace Mafi.Unity.InputControl.AreaTool
{
    public class AreaSelectionTool
    {
        public RelTile1i MaxEdgeSize { get; private set; } = new RelTile1i(191);
    }
}
