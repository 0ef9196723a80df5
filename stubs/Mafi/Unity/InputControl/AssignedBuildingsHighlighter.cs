// Stand-in for the game's Unity part (not the game's code): highlights the buildings assigned to another.
namespace Mafi.Unity.InputControl
{
    public class AssignedBuildingsHighlighter { }
}
