// Stand-in for the game's trucks (not the game's code): what sits on a truck's back.
using System;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Vehicles.Trucks
{
    public abstract class AttachmentProto : Proto
    {
        protected AttachmentProto(ID id) : base(id, new Str(id.Value)) { }
    }

    public class TankAttachmentProto : AttachmentProto
    {
        public readonly Predicate<ProductProto> AcceptsProduct;

        /// <summary>
        /// The graphics and isDefault arguments are dropped here; the game's attachment keeps them.
        /// </summary>
        public TankAttachmentProto(ID id, Predicate<ProductProto> acceptsProduct, Gfx graphics, bool isDefault) : base(id)
        {
            AcceptsProduct = acceptsProduct;
        }

        public class Gfx
        {
            public Gfx(string prefabPath, string iconsPath, string submodelName, ColorRgba color, ColorRgba accentColor) { }
        }
    }

    public class DumpAttachmentProto : AttachmentProto
    {
        public DumpAttachmentProto(ID id, Gfx graphics) : base(id) { }

        public class Gfx
        {
            public Gfx(string prefabPath, string pileSmoothPath, string pileRoughPath, LoosePileTextureParams textureParams, string materialName) { }
        }
    }

    public readonly struct LoosePileTextureParams
    {
        public static readonly LoosePileTextureParams Default = default;
    }
}
