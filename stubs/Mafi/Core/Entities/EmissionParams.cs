// Stand-in for the game's emission effects (not the game's code): what glows, and when.
using Mafi.Collections.ImmutableCollections;

namespace Mafi.Core.Entities
{
    public class EmissionParams
    {
        public readonly ImmutableArray<string> SubmodelNames;
        public readonly string Name;
        public readonly Duration? Start;
        public readonly Duration? Length;
        public readonly float EmissionBaseIntensity;
        public readonly ColorRgba? EmissionColor;

        private EmissionParams(ImmutableArray<string> submodelNames, string name, Duration? start, Duration? length, float emissionBaseIntensity, ColorRgba? emissionColor)
        {
            SubmodelNames = submodelNames;
            Name = name;
            Start = start;
            Length = length;
            EmissionBaseIntensity = emissionBaseIntensity;
            EmissionColor = emissionColor;
        }

        public static EmissionParams Timed(ImmutableArray<string> submodelNames, string name, Duration start, Duration length,
            float emissionBaseIntensity = 1f, float startEmissionFrameNormalized = 0f, float stopEmissionFrameNormalized = 0f, ColorRgba? emissionColorOpt = null)
            => new EmissionParams(submodelNames, name, start, length, emissionBaseIntensity, emissionColorOpt);

        public static EmissionParams AllTime(ImmutableArray<string> submodelNames, string name,
            float emissionBaseIntensity = 1f, float startEmissionFrameNormalized = 0f, float stopEmissionFrameNormalized = 0f, ColorRgba? emissionColorOpt = null)
            => new EmissionParams(submodelNames, name, null, null, emissionBaseIntensity, emissionColorOpt);

        public override string ToString() => $"emission {Name}";
    }
}
