// Stand-in for the game's entities (not the game's code): an interface the mods' classes name.
namespace Mafi.Core.Entities
{
    public interface IAreaSelectableEntity
    {
    }
}
