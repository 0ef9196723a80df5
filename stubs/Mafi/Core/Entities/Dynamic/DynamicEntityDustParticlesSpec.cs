// Stand-in for the game's vehicles (not the game's code): the dust a vehicle raises.
namespace Mafi.Core.Entities.Dynamic
{
    public class DynamicEntityDustParticlesSpec
    {
        public readonly string PrefabPath;

        public DynamicEntityDustParticlesSpec(string prefabPath, float a, RelTile3f offset, float b, RelTile1f c, float d)
        {
            PrefabPath = prefabPath;
        }
    }
}
