// Stand-in for the game's mod manifest (not the game's code): what it was given.
namespace Mafi.Core.Mods
{
    public class ModManifest
    {
        public string Id { get; }
        public string DisplayName { get; }
        public string RootDirPath { get; }

        public ModManifest(string id, string displayName, string rootDirPath = null)
        {
            Id = id;
            DisplayName = displayName;
            RootDirPath = rootDirPath;
        }

        /// <summary>The mod's asset bundles folder; none when the mod has no folder.</summary>
        public string GetAssetBundlesDirPath() => RootDirPath == null ? null : System.IO.Path.Combine(RootDirPath, "AssetBundles");
    }
}
