/*
 * Data-only mod whose one registration step hands the prototype registrator to ItemSinkProtos,
 * which adds the products source and sink buildings.
 */
using Mafi;
using Mafi.Base;
using Mafi.Core;
using Mafi.Core.Mods;

#nullable enable

namespace COIExtended.ItemSink
{
    public sealed class ItemSink(CoreMod coreMod, BaseMod baseMod) : DataOnlyMod
    {
        public override string Name => "COIExtended-ItemSink";
        public override int Version => 107;

        public override void RegisterPrototypes(ProtoRegistrator registrator)
        {
            registrator.RegisterData<Prototypes.ItemSinkProtos>();
        }
    }
}
