// Stand-in for the game's prototypes (not the game's code): a vehicle that drives.
namespace Mafi.Core.Entities.Dynamic
{
    public class DrivingEntityProto : DynamicEntityProto
    {
        public readonly Option<FuelTankProto> FuelTankProto;

        public DrivingEntityProto(ID id, Str strings, FuelTankProto fuelTankProto = null) : base(id, strings)
        {
            FuelTankProto = fuelTankProto;
        }
    }
}
