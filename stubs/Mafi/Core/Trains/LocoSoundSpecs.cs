// Stand-in for the game's trains (not the game's code): the sounds of a locomotive.
namespace Mafi.Core.Trains
{
    public enum SoundFalloff
    {
        Short,
        Medium,
        Long,
    }

    public class LocoSoundSpecs
    {
        public readonly string AssetBundleName;

        public LocoSoundSpecs(string assetBundleName) { AssetBundleName = assetBundleName; }
    }
}
