// Stand-in for the game's prototypes (not the game's code): a proto holds what it was given.
using System;
using Mafi.Core.Entities;
using Mafi.Core.Prototypes;

namespace Mafi.Core.World.Entities
{
    /// <summary>A prototype of what a world map location holds (a mine, a settlement, ...).</summary>
    public class WorldMapEntityProto : EntityProto
    {
        public Gfx Graphics { get; }

        /// <summary>The type of the world entity that the game creates for this proto.</summary>
        public override Type EntityType => typeof(IWorldMapEntity);

        public WorldMapEntityProto(Proto.ID id, Str strings, Gfx graphics = null) : base(id, strings)
        {
            Graphics = graphics ?? new Gfx("", "");
        }

        public class Gfx
        {
            public readonly string IconPath;
            public readonly string IslandGfxPath;

            public Gfx(string iconPath, string islandGfxPath)
            {
                IconPath = iconPath;
                IslandGfxPath = islandGfxPath;
            }

            public override string ToString() => $"{IconPath}, island {IslandGfxPath}";
        }
    }
}
