// Stand-in for the game's particle effects (not the game's code): what they were given.
using System;
using Mafi.Core.Factory.Recipes;

namespace Mafi.Core.Entities
{
    public class ParticlesParams
    {
        public readonly string SystemName;

        private ParticlesParams(string systemName) { SystemName = systemName; }

        public static ParticlesParams Loop(string systemName, bool a = false, object b = null, Func<RecipeProto, ColorRgba> colorFn = null)
            => new ParticlesParams(systemName);

        public override string ToString() => $"particles {SystemName}";
    }
}
