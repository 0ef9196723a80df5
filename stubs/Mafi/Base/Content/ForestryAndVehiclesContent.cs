// Stand-in for the base game's content (not the game's code): a tree, its planting group and the
// forestry tower, and a few vehicles (trucks of two tiers, a tree planter) with their fuel; the trucks and the planter are there from the start.
using Mafi.Core;
using Mafi.Core.Buildings.Forestry;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Terrain.Trees;
using Mafi.Core.Vehicles.TreePlanters;
using Mafi.Core.Vehicles.Trucks;

namespace Mafi.Base.Content
{
    public class ForestryAndVehiclesContent : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            ProtosDb db = registrator.PrototypesDb;
            ProductProto wood = db.GetOrThrow<ProductProto>(Ids.Products.Wood);
            db.Add(new TreeProto(Ids.Trees.Fir, Proto.CreateStr(Ids.Trees.Fir, "Fir"), spacingToOtherTree: 2,
                new ProductQuantity(wood, new Quantity(12)), Duration.OneMonth * 96, "Assets/Base/Trees/Fir.svg"));
            db.Add(new TreePlantingGroupProto(Ids.Trees.PlantingGroup, Proto.CreateStr(Ids.Trees.PlantingGroup, "Fir trees"),
                70.Percent(), 45.Percent(), 25.Percent()));
            db.Add(new ForestryTowerProto(Ids.Buildings.ForestryTower, Proto.CreateStr(Ids.Buildings.ForestryTower, "Forestry tower"),
                new ForestryTowerProto.AreaData(new RelTile1i(40), new RelTile1i(80))));

            var diesel = new FuelTankProto(db.GetOrThrow<ProductProto>(Ids.Products.Diesel));
            db.Add(new TruckProto(Ids.Vehicles.TruckT1, Proto.CreateStr(Ids.Vehicles.TruckT1, "Pickup truck"), diesel));
            db.Add(new TruckProto(Ids.Vehicles.TruckT2, Proto.CreateStr(Ids.Vehicles.TruckT2, "Large truck"), diesel));
            db.Add(new TreePlanterProto(Ids.Vehicles.TreePlanterT1, Proto.CreateStr(Ids.Vehicles.TreePlanterT1, "Tree planter"), diesel));
        }
    }
}
