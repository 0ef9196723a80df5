// Stand-in for the engine's per-draw material values (not the engine's code).
namespace UnityEngine
{
    public class MaterialPropertyBlock
    {
    }
}
