// Stand-in for the game's assets database (not the game's code): the bundle folders registered.
using System.Collections;
using System.Collections.Generic;

namespace Mafi.Unity
{
    public class AssetsDb
    {
        public readonly List<string> RegisteredBundleDirs = new List<string>();

        /// <summary>The assets loaded so far, by path; the stand-in loads none.</summary>
        public IReadOnlyDictionary<string, UnityEngine.Object> LoadedAssets { get; } = new Dictionary<string, UnityEngine.Object>();

        /// <summary>The mesh and material of a prefab; the stand-in makes plain ones named after it.</summary>
        public KeyValuePair<UnityEngine.Mesh, UnityEngine.Material> GetMeshAndMaterialFromAsset(string assetPath)
            => new KeyValuePair<UnityEngine.Mesh, UnityEngine.Material>(new UnityEngine.Mesh { name = assetPath },
                new UnityEngine.Material(UnityEngine.Shader.Find("Standard")) { name = assetPath });
        public bool AllRegisteredAssetsLoaded { get; private set; }

        public Option<IEnumerator> RegisterAssetBundlesIn(string bundlesDir, string coreBundlesDir)
        {
            RegisteredBundleDirs.Add(bundlesDir);
            return Option<IEnumerator>.None;
        }

        private void LoadAllRegisteredAssets() => AllRegisteredAssetsLoaded = true;
    }
}
