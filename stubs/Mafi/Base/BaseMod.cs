// Stand-in for the base game (not the game's code): registers one plain proto for each base id
// that the mods look up but don't register themselves.
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;

namespace Mafi.Base
{
    public partial class BaseMod : DataOnlyMod
    {
        public override string Name => "Base";
        public override int Version => 1;

        public override void RegisterPrototypes(ProtoRegistrator registrator)
        {
            ProtosDb db = registrator.PrototypesDb;
            foreach (Proto.ID id in new[] { Ids.ToolbarCategories.Storages })
                db.Add(new ToolbarCategoryProto(id, Proto.CreateStr(id, id.Value)));
            registerMore(registrator);
        }

        /// <summary>Base content that later parts of the stand-in add.</summary>
        partial void registerMore(ProtoRegistrator registrator);
    }

    public static partial class Ids
    {
        public static partial class Buildings
        {
            public static readonly Proto.ID UniversalProductsSink = new Proto.ID("UniversalProductsSink");
            public static readonly Proto.ID UniversalProductsSource = new Proto.ID("UniversalProductsSource");
        }

        public static partial class ToolbarCategories
        {
            public static readonly Proto.ID Storages = new Proto.ID("Storages");
        }
    }
}

namespace Mafi.Base.Prototypes
{
    /// <summary>Holds the base game's buildings' own protos (namespace of the base's protos).</summary>
    public static partial class BaseProtosInfo { }
}

namespace Mafi.Base.Prototypes.Buildings
{
    using Mafi.Core.Entities.Static.Layout;

    /// <summary>A building that creates any product on its output ports.</summary>
    public partial class UniversalProductsSourceProto : LayoutEntityProto
    {
        public UniversalProductsSourceProto(ID id, Str strings, EntityLayout layout, Gfx graphics) : base(id, strings, layout, graphics) { }
    }

    /// <summary>A building that destroys any product it receives.</summary>
    public partial class UniversalProductsSinkProto : LayoutEntityProto
    {
        public UniversalProductsSinkProto(ID id, Str strings, EntityLayout layout, Gfx graphics) : base(id, strings, layout, graphics) { }
    }
}
