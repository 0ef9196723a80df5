// Stand-in for the game's serialization (not the game's code): the order of the after-load calls,
// first to last.
namespace Mafi.Serialization
{
    public enum InitPriority
    {
        Normal,
        Low,
        AfterSimLoopCreated,
        LastPriority,
    }
}
