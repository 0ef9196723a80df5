// Stand-in for the base game's costs (not the game's code): the base costs the mods reuse.
using Mafi.Core.Prototypes;

namespace Mafi.Base
{
    public static class Costs
    {
        private static EntityCostsTpl.Builder Build => new EntityCostsTpl.Builder();

        public static class Trains
        {
            public static EntityCostsTpl LocomotiveT1Diesel => Build.Product(40, Ids.Products.VehicleParts2).Steel(20).Workers(2);
        }

        public static class Buildings
        {
            public static EntityCostsTpl Stacker => Build.CP2(40).Product(10, Ids.Products.Rubber).Workers(2);
            public static EntityCostsTpl TrainStationFuelDiesel => Build.CP3(20).Workers(1);
        }
    }
}
