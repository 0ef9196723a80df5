/*
 * Registers one virtual product that counts cargo ships built but not yet deployed, shown with a
 * gold icon.
 */
using Mafi;
using Mafi.Base;
using COIExtended;
using Mafi.Localization;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.World;

public class VirtualData : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        // Only the second graphic path is set; the first is None.
        var gfxCargoShip = new ProductProto.Gfx(Option<string>.None, "Assets/Unity/UserInterface/WorldMap/CargoShipStoryIcon256.png", ColorRgba.Gold, default, default);
        var strCargoShip = Proto.CreateStr(Ids.Products.CargoShipsQueue, "Cargo ship", "The amount of cargo ships that have been built but not deployed.");
        // The product is kept out of the trading post and given an infinite price.
        registrator.PrototypesDb.Add(new VirtualProductProto(Ids.Products.CargoShipsQueue, strCargoShip, gfxCargoShip, storeInTradingPost: false, hasInfinitePrice: true, null, null));
    }
}
