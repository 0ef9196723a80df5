// Stand-in for the game's product with a quantity (not the game's code).
using Mafi.Core;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.Ui.Library
{
    public class ProductQuantityUi : UiComponent
    {
        public ProductQuantityUi Compact() => this;

        public ProductQuantityUi Value(ProductQuantity pq)
        {
            DisplayText = pq.ToString();
            return this;
        }
    }
}
