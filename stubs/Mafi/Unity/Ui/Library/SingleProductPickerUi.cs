// Stand-in for the game's UI (not the game's code): shows the chosen product and lets the player pick
// another among the options it is given (by name or id); the player's pick goes to its callback.
using System;
using System.Collections.Generic;
using System.Linq;
using Mafi.Core.Products;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public class SingleProductPickerUi : Row
    {
        private readonly Func<IEnumerable<ProductProto>> m_options;
        private readonly Action<ProductProto> m_onSelected;
        private readonly string m_nothingText;

        public readonly ButtonIcon SwitchButton;

        public SingleProductPickerUi(Func<IEnumerable<ProductProto>> options, Action<ProductProto> onSelected, Func<Option<ProductProto>> selected,
            Action onClear, LocStr nothingSelected, bool showSwitchButton = true, bool showSelectButtonAlways = false)
        {
            m_options = options;
            m_onSelected = onSelected;
            m_nothingText = nothingSelected.TranslatedString;
            SwitchButton = new ButtonIcon("Assets/Unity/UserInterface/General/Switch.svg").Visible(showSwitchButton);
            Add(SwitchButton);
            Observe(selected).Do(product => DisplayText = product.HasValue ? product.Value.Strings.Name.TranslatedString : m_nothingText);
        }

        public override string DisplayValue => "options: " + string.Join(", ", m_options().Select(p => p.Strings.Name.TranslatedString));
        public override bool IsSettable => true;

        public override void SetFromText(string value)
        {
            ProductProto product = m_options().FirstOrDefault(p => string.Equals(p.Strings.Name.TranslatedString, value, StringComparison.OrdinalIgnoreCase)
                                                                   || string.Equals(p.Id.Value, value, StringComparison.OrdinalIgnoreCase));
            if (product == null)
                throw new ArgumentException($"'{value}' is not among the products offered.");
            m_onSelected(product);
        }

        public ButtonIcon AddTrashButton()
        {
            var button = new ButtonIcon("Assets/Unity/UserInterface/General/Trash.svg");
            Add(button);
            return button;
        }
    }
}
