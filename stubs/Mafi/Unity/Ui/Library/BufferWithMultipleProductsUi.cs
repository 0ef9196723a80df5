// Stand-in for the game's UI (not the game's code): the products in a buffer and how full it is.
using System.Linq;
using Mafi.Collections;
using Mafi.Core;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.Ui.Library
{
    public class BufferWithMultipleProductsUi : UiComponent
    {
        public readonly bool ShowCapacity;

        public BufferWithMultipleProductsUi(bool showCapacity)
        {
            ShowCapacity = showCapacity;
        }

        public void SetProducts(Lyst<ProductQuantity> products, Quantity capacity)
        {
            string list = products.Count == 0 ? "empty" : string.Join(", ", products.Select(p => p.ToString()));
            DisplayText = ShowCapacity ? $"{list} (capacity {capacity})" : list;
        }
    }
}
