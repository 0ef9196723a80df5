// Stand-in for the game (not the game's code): the game's properties.
namespace Mafi.Core.PropertiesDb
{
    public interface IPropertiesDb
    {
    }
}
