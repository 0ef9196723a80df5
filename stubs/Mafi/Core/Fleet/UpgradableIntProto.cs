// Stand-in for the game's fleet (not the game's code): a number that a part adds to a ship.
namespace Mafi.Core.Fleet
{
    public class UpgradableIntProto
    {
        public readonly int Value;

        public UpgradableIntProto(int value) { Value = value; }

        public override string ToString() => Value.ToString();
    }
}
