// Stand-in for the engine's texture (not the engine's code).
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
