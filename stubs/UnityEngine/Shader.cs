// Stand-in for the engine's shader (not the engine's code): found by name.
namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }
}
