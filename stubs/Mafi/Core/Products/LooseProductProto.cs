// Stand-in for the game's products (not the game's code): a proto holds what it was given.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Products
{
    public class LooseProductProto : ProductProto
    {
        public static readonly ProductType ProductType = new ProductType(typeof(LooseProductProto));

        /// <summary>The terrain material the product forms when dumped; a material made of it sets it.</summary>
        public Option<Mafi.Core.Terrain.TerrainMaterialProto> TerrainMaterial { get; private set; }

        public LooseProductProto(ID id, Str strings, Gfx graphics = null) : base(id, strings, graphics) { }

        internal void SetTerrainMaterial(Mafi.Core.Terrain.TerrainMaterialProto material) => TerrainMaterial = material;
    }
}
