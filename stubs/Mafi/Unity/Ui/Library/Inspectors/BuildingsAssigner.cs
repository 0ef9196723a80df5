// Stand-in for the game's UI (not the game's code): the tool that assigns buildings to an entity.
namespace Mafi.Unity.Ui.Library.Inspectors
{
    public class BuildingsAssigner
    {
    }
}
