// Stand-in for the game's terrain (not the game's code): a material the ground is made of; holds
// what it was given.
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Terrain
{
    /// <summary>
    /// Stores the given mined product and graphics, and passes itself to the product's
    /// SetTerrainMaterial when constructed.
    /// </summary>
    public class TerrainMaterialProto : Proto
    {
        public readonly LooseProductProto MinedProduct;
        public readonly Gfx Graphics;

        public TerrainMaterialProto(ID id, Str strings, LooseProductProto minedProduct, Gfx graphics) : base(id, strings)
        {
            MinedProduct = minedProduct;
            Graphics = graphics;
            minedProduct.SetTerrainMaterial(this);
        }

        public readonly struct ParticleColorSpec
        {
            public readonly ColorRgba Rgba;

            public ParticleColorSpec(ColorRgba rgba) { Rgba = rgba; }
        }

        public class Gfx
        {
            public readonly ParticleColorSpec ParticleColor;
            public readonly string TexturePath;

            public Gfx(ColorRgba particleColor, string texturePath)
            {
                ParticleColor = new ParticleColorSpec(particleColor);
                TexturePath = texturePath;
            }
        }
    }
}
