// Stand-in for the game (not the game's code): the game's properties; the Tweaks window is handed it.
namespace Mafi.Core.PropertiesDb
{
    public class PropertiesDb : IPropertiesDb
    {
    }
}
