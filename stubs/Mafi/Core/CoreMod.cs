// Stand-in for the game's mod interfaces (not the game's code).
using System;
using System.Collections.Generic;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Core
{
    /// <summary>The game's core part, handed to mods that depend on it.</summary>
    public class CoreMod : Mafi.Core.Mods.DataOnlyMod
    {
        public override string Name => "Core";
        public override int Version => 1;
        public override void RegisterPrototypes(Mafi.Core.Mods.ProtoRegistrator registrator) { }
    }
}
