// Stand-in for the game's entity views (not the game's code): the view of an entity placed on the map.
namespace Mafi.Unity.Entities.Static
{
    public class StaticEntityMb : EntityMb
    {
    }
}
