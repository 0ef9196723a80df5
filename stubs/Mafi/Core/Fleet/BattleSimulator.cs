// Stand-in for the game's fleet battles (not the game's code).
namespace Mafi.Core.Fleet
{
    public class BattleSimulator
    {
    }
}
