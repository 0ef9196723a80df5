// Stand-in for the game's UI (not the game's code): a vehicle's icon, shown by the vehicle's name.
using Mafi.Core.Entities.Dynamic;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.Ui.Library
{
    public class VehicleIcon : UiComponent
    {
        public VehicleIcon Value(Option<DrivingEntityProto> proto, bool showFuel = true)
        {
            DisplayText = proto.ValueOrNull?.Strings.Name.ToString();
            return this;
        }

        public VehicleIcon OffsetFuelIconToSide() => this;
        public VehicleIcon Size(Px size) => this;
    }
}
