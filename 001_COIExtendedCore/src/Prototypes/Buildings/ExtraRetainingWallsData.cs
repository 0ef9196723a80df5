using Mafi;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Buildings
{
    /// <summary>
    /// Registers the extra retaining wall pieces that the rebuilt retaining walls research unlocks:
    /// a two-tile straight wall, ramps rising over two and four tiles (up or down), and shallow
    /// two-tile ramps. All share one cost entry per tile.
    /// </summary>
    internal class ExtraRetainingWallsData : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            addWall(registrator, Ids.RetainingWalls.RetainingWallStraight2, "Retaining wall (straight 2)", "[4][4]");
            addWall(registrator, Ids.RetainingWalls.RetainingWallRamp2, "Retaining wall (ramp 2)", "[2][4]");
            addWall(registrator, Ids.RetainingWalls.RetainingWallRamp4, "Retaining wall (ramp 4)", "[1][2][3][4]");
            addWall(registrator, Ids.RetainingWalls.RetainingWallRamp4Up, "Retaining wall (ramp 4 up)", "[4][3][2][1]");
            addWall(registrator, Ids.RetainingWalls.RetainingWallRamp2Shallow, "Retaining wall (shallow ramp 2)", "[1][2]");
            addWall(registrator, Ids.RetainingWalls.RetainingWallRamp2ShallowOffset, "Retaining wall (shallow ramp 2, offset)", "[2][3]");
        }

        private static void addWall(ProtoRegistrator registrator, StaticEntityProto.ID id, string name, string layout)
        {
            EntityLayout entityLayout = registrator.LayoutParser.ParseLayoutOrThrow(layout);
            var costs = Costs.Buildings.RetainingWall.MultiplyProductCounts(entityLayout.LayoutTiles.Length).MapToEntityCosts(registrator);
            registrator.PrototypesDb.Add(new StaticEntityProto(id,
                Proto.CreateStr(id, name, "Holds back the terrain on one side so that it can be built up steeply."),
                entityLayout, costs, new LayoutEntityProto.Gfx("Assets/Core/Structures/" + id.Value + ".prefab",
                    "Assets/Core/Icons/" + id.Value + ".png", registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Terrain))));
        }
    }
}
