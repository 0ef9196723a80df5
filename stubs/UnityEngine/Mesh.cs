// Stand-in for the engine's mesh (not the engine's code).
namespace UnityEngine
{
    public class Mesh : Object
    {
    }
}
