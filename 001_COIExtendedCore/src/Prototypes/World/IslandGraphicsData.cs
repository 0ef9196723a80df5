/*
 * Registers eight world-map settlement images, each under its own ID and each declared at 128 by
 * 128, all following one identical pattern.
 */
using Mafi;
using Mafi.Core.Mods;
using Mafi.Core.World.Entities;

namespace COIExtended.Core.Prototypes.World;

/// <summary>
/// Mod data hook that only adds graphics protos and changes no existing ones.
/// </summary>
class IslandGraphicsData : IModData {
    public void RegisterData(ProtoRegistrator registrator) {

        // Each ID is paired with the image whose number matches; adding a variant means a new ID,
        // a new asset path and one more Add call in this pattern.
        registrator.PrototypesDb.Add(new WorldMapLocationGfxProto(
            id: Ids.World.Graphics.SettlementGraphics1,
            assetPath: "Assets/World/Islands/Settlement1.png",
            size: new Vector2i(128, 128)));

        registrator.PrototypesDb.Add(new WorldMapLocationGfxProto(
            id: Ids.World.Graphics.SettlementGraphics2,
            assetPath: "Assets/World/Islands/Settlement2.png",
            size: new Vector2i(128, 128)));
        
        registrator.PrototypesDb.Add(new WorldMapLocationGfxProto(
            id: Ids.World.Graphics.SettlementGraphics3,
            assetPath: "Assets/World/Islands/Settlement3.png",
            size: new Vector2i(128, 128)));
        
        registrator.PrototypesDb.Add(new WorldMapLocationGfxProto(
            id: Ids.World.Graphics.SettlementGraphics4,
            assetPath: "Assets/World/Islands/Settlement4.png",
            size: new Vector2i(128, 128)));

        registrator.PrototypesDb.Add(new WorldMapLocationGfxProto(
            id: Ids.World.Graphics.SettlementGraphics5,
            assetPath: "Assets/World/Islands/Settlement5.png",
            size: new Vector2i(128, 128)));
        
        registrator.PrototypesDb.Add(new WorldMapLocationGfxProto(
            id: Ids.World.Graphics.SettlementGraphics6,
            assetPath: "Assets/World/Islands/Settlement6.png",
            size: new Vector2i(128, 128)));
        
        registrator.PrototypesDb.Add(new WorldMapLocationGfxProto(
            id: Ids.World.Graphics.SettlementGraphics7,
            assetPath: "Assets/World/Islands/Settlement7.png",
            size: new Vector2i(128, 128)));
        
        registrator.PrototypesDb.Add(new WorldMapLocationGfxProto(
            id: Ids.World.Graphics.SettlementGraphics8,
            assetPath: "Assets/World/Islands/Settlement8.png",
            size: new Vector2i(128, 128)));
    }
}
