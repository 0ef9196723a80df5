// Stand-in for the game's toolbar (not the game's code): how large a proto's toolbar icon is.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Gfx
{
    public class ToolbarIconSizeParam : IProtoParam
    {
        public static readonly ToolbarIconSizeParam TINY = new ToolbarIconSizeParam("tiny");
        public static readonly ToolbarIconSizeParam LARGE = new ToolbarIconSizeParam("large");

        public readonly string Size;

        private ToolbarIconSizeParam(string size) { Size = size; }

        public override string ToString() => $"toolbar icon {Size}";
    }
}
