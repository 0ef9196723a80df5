// Stand-in for the engine's UI toolkit (not its code): an image; its text is the icon's name.
using System.IO;
using Mafi.Core.Prototypes;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class Icon : UiComponent
    {
        public Icon(string iconPath = "")
        {
            DisplayText = string.IsNullOrEmpty(iconPath) ? null : Path.GetFileNameWithoutExtension(iconPath);
        }

        /// <summary>The icon of a proto, shown by the proto's name.</summary>
        public Icon(Proto proto)
        {
            Value(proto);
        }

        public Icon Value(Proto proto)
        {
            DisplayText = proto?.Strings.Name.ToString();
            return this;
        }

        public Icon Small() => this;
        public Icon Medium() => this;
        public Icon Size(Px size) => this;
    }
}
