// Stand-in for the engine's UI toolkit (not its code): an image; its text is the icon's name.
using System.IO;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class Icon : UiComponent
    {
        public string IconPath;

        public Icon(string iconPath = "")
        {
            SetIcon(iconPath);
        }

        /// <summary>The icon of a proto, shown by the proto's name.</summary>
        public Icon(Proto proto)
        {
            Value(proto);
        }

        public Icon(ProductProto product, bool showTooltip = true, bool showQuantity = false)
        {
            Value(product);
        }

        public Icon SetIcon(string iconPath)
        {
            IconPath = iconPath;
            DisplayText = string.IsNullOrEmpty(iconPath) ? null : Path.GetFileNameWithoutExtension(iconPath);
            return this;
        }

        public Icon Value(Proto proto, bool showTooltip = true)
        {
            IconPath = (proto as ProductProto)?.Graphics.IconPath;
            DisplayText = proto?.Strings.Name.ToString();
            return this;
        }

        public Icon Value(Option<IProtoWithIcon> proto) => Value(proto.ValueOrNull as Proto);

        public Icon Small() => this;
        public Icon Medium() => this;
        public Icon Large() => this;
        public Icon Size(Px size) => this;
    }
}
