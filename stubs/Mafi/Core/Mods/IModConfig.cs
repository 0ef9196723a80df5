// Stand-in for the game's mod interfaces (not the game's code): a mod's settings that are saved with a game.
namespace Mafi.Core.Mods
{
    public interface IModConfig : IConfig
    {
    }
}
