// Stand-in for the game's layout entities (not the game's code): an interface the mods' classes name.
namespace Mafi.Core.Entities.Static.Layout
{
    public interface ILayoutEntityProto : IStaticEntityProto
    {
    }
}
