// Stand-in for the game's versions (not the game's code): a major.minor.patch version.
namespace Mafi.Core.Modding
{
    public readonly struct VersionSlim
    {
        public readonly int Major;
        public readonly int Minor;
        public readonly int Patch;

        public VersionSlim(int major, int minor, int patch)
        {
            Major = major;
            Minor = minor;
            Patch = patch;
        }

        public override string ToString() => $"{Major}.{Minor}.{Patch}";
    }
}
