// Stand-in for the game (not the game's code): a type of a namespace that the mods import.
namespace Mafi.Base.Prototypes
{
    /// <summary>Holds the base game's prototypes (namespace of the base's protos).</summary>
    public static class BaseProtosInfo { }
}
