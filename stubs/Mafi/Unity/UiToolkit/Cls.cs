// Stand-in for the engine's UI toolkit (not its code): style class names; nothing is styled.
namespace Mafi.Unity.UiToolkit
{
    public static class Cls
    {
        public const string bold = "bold";
        public const string clickable = "clickable";
    }
}
