// Stand-in for the engine's text component (not its code): the text it shows.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : Component
    {
        public string text { get; set; }
    }
}
