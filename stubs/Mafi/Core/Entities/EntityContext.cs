// Stand-in for the game's entities (not the game's code): the services handed to every entity.
namespace Mafi.Core.Entities
{
    public class EntityContext
    {
    }
}
