// Stand-in for the base game (not the game's code): registers one plain proto for each base id
// that the mods look up but don't register themselves.
using System;
using System.Linq;
using Mafi.Core.Mods;

namespace Mafi.Base
{
    public class BaseMod : DataOnlyMod
    {
        public override string Name => "Base";
        public override int Version => 1;

        /// <summary>Registers every content class of namespace Mafi.Base.Content, by name.</summary>
        public override void RegisterPrototypes(ProtoRegistrator registrator)
        {
            foreach (Type type in typeof(BaseMod).Assembly.GetTypes()
                         .Where(t => t.Namespace == "Mafi.Base.Content" && typeof(IModData).IsAssignableFrom(t))
                         .OrderBy(t => t.Name, StringComparer.Ordinal))
                ((IModData)Activator.CreateInstance(type)).RegisterData(registrator);
        }
    }
}
