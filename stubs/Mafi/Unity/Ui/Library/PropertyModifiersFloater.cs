// Stand-in for the game's panel of what changes a property (not the game's code): the property shown.
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.Ui.Library
{
    public class PropertyModifiersFloater : UiComponent
    {
        public readonly string PropertyId;

        public PropertyModifiersFloater(UiContext context, string propertyId)
        {
            PropertyId = propertyId;
            DisplayText = propertyId;
        }
    }
}
