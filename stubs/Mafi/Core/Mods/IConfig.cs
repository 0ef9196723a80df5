// Stand-in for the game's mod interfaces (not the game's code).
using System;
using System.Collections.Generic;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Mods
{
    public interface IConfig { }

    public interface IModData
    {
        void RegisterData(ProtoRegistrator registrator);
    }
}
