// Stand-in for the game's quick trades (not the game's code): a trade a village offers.
namespace Mafi.Core.World.QuickTrade
{
    public class QuickTradePair
    {
        public readonly QuickTradePairProto Prototype;

        public QuickTradePair(QuickTradePairProto prototype) { Prototype = prototype; }
    }
}
