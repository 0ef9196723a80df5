// Stand-in for the game's Unity part (not the game's code): the tool that assigns buildings to another.
namespace Mafi.Unity.InputControl
{
    public class BuildingsAssigner { }
}
