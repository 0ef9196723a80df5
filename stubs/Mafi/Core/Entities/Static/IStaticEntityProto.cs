// Stand-in for the game's static entities (not the game's code): an interface the mods' classes name.
namespace Mafi.Core.Entities.Static
{
    public interface IStaticEntityProto : IEntityProto
    {
    }
}
