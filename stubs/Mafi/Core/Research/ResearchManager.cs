// Stand-in for the game (not the game's code): research; the Tweaks window is handed it.
namespace Mafi.Core.Research
{
    public class ResearchManager
    {
    }
}
