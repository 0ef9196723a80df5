// Stand-in for the game's prototypes (not the game's code): a proto holds what it was given.
using Mafi.Core.Prototypes;

namespace Mafi.Core.World.Entities
{
    /// <summary>The picture of a world map location.</summary>
    public class WorldMapLocationGfxProto : Proto
    {
        public readonly string AssetPath;
        public readonly Vector2i Size;

        public WorldMapLocationGfxProto(ID id, string assetPath, Vector2i size) : base(id, CreateStr(id, id.Value))
        {
            AssetPath = assetPath;
            Size = size;
        }
    }
}
