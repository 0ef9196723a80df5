// Stand-in for the game (not the game's code): instant building; the Tweaks window is handed it.
namespace Mafi.Core.Utils
{
    public class InstaBuildManager : IInstaBuildManager
    {
    }
}
