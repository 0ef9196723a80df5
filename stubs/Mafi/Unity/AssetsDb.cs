// Stand-in for the game's assets database (not the game's code): the bundle folders registered.
using System.Collections;
using System.Collections.Generic;

namespace Mafi.Unity
{
    public class AssetsDb
    {
        public readonly List<string> RegisteredBundleDirs = new List<string>();
        public bool AllRegisteredAssetsLoaded { get; private set; }

        public Option<IEnumerator> RegisterAssetBundlesIn(string bundlesDir, string coreBundlesDir)
        {
            RegisteredBundleDirs.Add(bundlesDir);
            return Option<IEnumerator>.None;
        }

        private void LoadAllRegisteredAssets() => AllRegisteredAssetsLoaded = true;
    }
}
