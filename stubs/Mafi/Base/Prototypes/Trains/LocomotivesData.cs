// Stand-in for the base game's locomotives (not the game's code): builds a locomotive's sounds.
using Mafi.Core.Trains;

namespace Mafi.Base.Prototypes.Trains
{
    public static class LocomotivesData
    {
        public static LocoSoundSpecs CreateLocoSounds(SoundFalloff FalloffRadius, string Engine1Sound, string Engine2Sound, string HornSound,
            string WheelRollingSound, string WheelScrappingLoudSound, string WheelScrappingShortSound, string AssetBundleName)
            => new LocoSoundSpecs(AssetBundleName);
    }
}
