// Stand-in for the game's recipe product (not the game's code): a product with what is stored of it,
// the room for it and what one recipe run takes or makes.
using Mafi.Core.Products;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.Ui.Library
{
    public class DynamicProductUi : UiComponent
    {
        private string m_values = "";

        public DynamicProductUi(ProductProto product)
        {
            DisplayText = product.Strings.Name;
        }

        public override string DisplayValue => m_values;

        public DynamicProductUi Values(Quantity stored, Quantity capacity, Quantity perRecipe)
        {
            m_values = $"{stored}/{capacity}, {perRecipe} a run";
            return this;
        }
    }
}
