// Stand-in for the game's recipe row (not the game's code): inputs, progress and outputs as children,
// and the duration it shows.
using System;
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Products;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public class RecipeUi : Column
    {
        /// <summary>An input or output that is not a product (an icon with a number).</summary>
        public class NonProductUi : UiComponent
        {
            private string m_value = "";

            public override string DisplayValue => m_value;

            public NonProductUi IconPath(string iconPath)
            {
                DisplayText = iconPath == null ? null : System.IO.Path.GetFileNameWithoutExtension(iconPath);
                return this;
            }

            public NonProductUi Value(Fix32 value)
            {
                m_value = value.ToString();
                return this;
            }

            public NonProductUi Value(int value)
            {
                m_value = value.ToString();
                return this;
            }
        }

        private readonly Action<ProductProto> m_onProductClick;
        private string m_duration = "";

        public readonly Row MainRow = new Row();
        public Px ExtraWidth { get; set; }

        public RecipeUi(Action<ProductProto> onProductClick = null)
        {
            m_onProductClick = onProductClick;
            Add(MainRow);
        }

        public override string DisplayValue => m_duration;

        public void AddBackground() { }

        public void Normalize(bool normalize) { }

        public RecipeUi AlignRecipeToCenter() => this;

        public ProgressBar AddRecipeProgress() => MainRow.AddAndReturn(new ProgressBar());

        public void SetDuration(Duration duration) => m_duration = $"{duration.Ticks / 10.0:0.#} s";

        public void SetDuration(Duration duration, Percent durationMultiplier, bool isBoosted)
            => m_duration = $"{duration.Ticks / 10.0:0.#} s" + (durationMultiplier != Percent.Hundred ? $" at {durationMultiplier}" : "") + (isBoosted ? ", boosted" : "");

        public DynamicProductUi AddDynamicInput(ProductProto product) => MainRow.AddAndReturn(new DynamicProductUi(product));

        public DynamicProductUi AddDynamicOutput(ProductProto product) => MainRow.AddAndReturn(new DynamicProductUi(product));

        public NonProductUi AddNonProductInput(string iconPath) => MainRow.AddAndReturn(new NonProductUi().IconPath(iconPath));

        public NonProductUi AddNonProductOutput(string iconPath) => MainRow.AddAndReturn(new NonProductUi().IconPath(iconPath));

        public void AddPollutedAir(RecipeOutput output) => MainRow.Add(new Label(new Localization.LocStrFormatted($"{output.Quantity} {output.Product.Strings.Name}")));

        public void AddPowerMultiplierIfCan(IRecipeForUi recipe)
        {
            if (recipe is RecipeProto proto && proto.PowerMultiplier != Percent.Hundred)
                MainRow.Add(new Label(new Localization.LocStrFormatted($"power {proto.PowerMultiplier}")));
        }

        public void AddInputPlaceholder() => MainRow.Add(new Label(new Localization.LocStrFormatted("no input")));

        public void AddOutputPlaceholder() => MainRow.Add(new Label(new Localization.LocStrFormatted("no output")));
    }
}
