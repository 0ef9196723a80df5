// Stand-in for the engine's shadow modes (not the engine's code).
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On,
    }
}
