// Stand-in for the game's port id (not the game's code).
namespace Mafi.Core.Ports.Io
{
    public readonly struct IoPortId
    {
        public readonly int Value;

        public IoPortId(int value) { Value = value; }

        public override string ToString() => Value.ToString();
    }
}
