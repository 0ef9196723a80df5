// Stand-in for the game's serialization (not the game's code): marks a type usable as a key of a saved dictionary.
namespace Mafi.Serialization
{
    public interface IIsSafeAsHashKey
    {
    }
}
