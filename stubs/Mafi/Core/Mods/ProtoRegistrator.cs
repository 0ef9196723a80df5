// Stand-in for the game's mod interfaces (not the game's code).
using System;
using System.Collections.Generic;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Core.Vehicles;
using Mafi.Core.Vehicles.Trucks;

namespace Mafi.Core.Mods
{
    public class ProtoRegistrator
    {
        public ProtosDb PrototypesDb { get; }
        public EntityLayoutParser LayoutParser { get; }
        public MachineProtoBuilder MachineProtoBuilder { get; }
        public RecipeProtoBuilder RecipeProtoBuilder { get; }
        public ResearchNodeProtoBuilder ResearchNodeProtoBuilder { get; }
        public TruckProtoBuilder TruckProtoBuilder { get; }
        public FuelTankProtoBuilder FuelTankProtoBuilder { get; }
        public Mafi.Core.Fleet.FleetEntityHullProtoBuilder FleetEntityHullProtoBuilder { get; }

        /// <summary>The game's option to build vehicles without fuel tanks; off.</summary>
        public bool DisableVehicleFuelConsumption { get; set; }

        public ProtoRegistrator(ProtosDb protosDb)
        {
            PrototypesDb = protosDb;
            LayoutParser = new EntityLayoutParser(protosDb);
            MachineProtoBuilder = new MachineProtoBuilder(this);
            RecipeProtoBuilder = new RecipeProtoBuilder(protosDb);
            ResearchNodeProtoBuilder = new ResearchNodeProtoBuilder(protosDb);
            TruckProtoBuilder = new TruckProtoBuilder(this);
            FuelTankProtoBuilder = new FuelTankProtoBuilder(protosDb);
            FleetEntityHullProtoBuilder = new Mafi.Core.Fleet.FleetEntityHullProtoBuilder(protosDb);
        }

        public void RegisterData<T>() where T : IModData, new() => new T().RegisterData(this);

        public ToolbarEntryData GetCategory(Proto.ID id) => new ToolbarEntryData(PrototypesDb.GetOrThrow<ToolbarCategoryProto>(id));

        public ImmutableArray<ToolbarEntryData> GetCategoriesProtos(params Proto.ID[] ids)
        {
            var protos = new List<ToolbarEntryData>();
            foreach (Proto.ID id in ids)
                protos.Add(new ToolbarEntryData(PrototypesDb.GetOrThrow<ToolbarCategoryProto>(id)));
            return ImmutableArray.Create(protos.ToArray());
        }
    }
}
