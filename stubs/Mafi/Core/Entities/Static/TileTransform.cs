// Stand-in for the game's static entities (not the game's code): where a placed entity stands.
namespace Mafi.Core.Entities.Static
{
    public readonly struct TileTransform
    {
    }
}
