// Stand-in for the game's UI (not the game's code): highlights the buildings assigned to an entity.
namespace Mafi.Unity.Ui.Library.Inspectors
{
    public class AssignedBuildingsHighlighter
    {
    }
}
