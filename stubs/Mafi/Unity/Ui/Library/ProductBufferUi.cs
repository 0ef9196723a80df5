// Stand-in for the game's UI (not the game's code): one product's fill in a buffer.
using Mafi.Core.Products;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public class ProductBufferUi : Column
    {
        public readonly Row RightRow = new Row();
        private string m_value = "";

        public ProductBufferUi(bool isCompact)
        {
            Add(RightRow);
        }

        public override string DisplayValue => m_value;

        public ProductBufferUi Values(ProductProto product, Quantity quantity, Quantity capacity)
        {
            Values(product, quantity, capacity, false);
            return this;
        }

        public ProductBufferUi Title(LocStrFormatted title)
        {
            DisplayText = title.Value;
            return this;
        }

        public ProductBufferUi TooltipForTitle(LocStrFormatted tooltip)
        {
            TooltipText = tooltip.Value;
            return this;
        }

        public void Values(Option<ProductProto> product, Quantity quantity, Quantity capacity, bool isCompact)
            => Values(product.ValueOrNull, quantity, capacity, isCompact);

        public void Values(ProductProto product, Quantity quantity, Quantity capacity, bool isCompact)
            => m_value = $"{product?.Strings.Name.TranslatedString} {quantity} / {capacity}";
    }
}
