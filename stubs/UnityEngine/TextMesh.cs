// Stand-in for the engine (not the engine's code): a text shown in the scene.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text { get; set; }
    }
}
