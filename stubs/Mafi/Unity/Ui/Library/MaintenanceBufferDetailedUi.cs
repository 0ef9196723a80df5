// Stand-in for the game's detail panel of a maintenance product (not the game's code).
using Mafi.Core.Maintenance;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.Ui.Library
{
    public class MaintenanceBufferDetailedUi : UiComponent
    {
        public readonly IMaintenanceBufferReadonly Buffer;

        public MaintenanceBufferDetailedUi(UiComponent owner, IMaintenanceBufferReadonly buffer)
        {
            Buffer = buffer;
            DisplayText = buffer.Product.Strings.Name.ToString();
        }

        public override string DisplayValue => $"{Buffer.Quantity}/{Buffer.Capacity}, {Buffer.MonthlyNeededMaintenance} a month";
    }
}
