// Stand-in for the game's roads (not the game's code): the road graph, of which the stand-in keeps nothing.
namespace Mafi.Core.Roads
{
    public class RoadsManager
    {
    }
}
