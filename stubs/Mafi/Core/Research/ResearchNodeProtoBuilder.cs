// Stand-in for the game's research builder (not the game's code): Start gathers what a node is
// given; BuildAndAdd creates the node and adds it to ProtosDb. The protos it unlocks are looked up
// when they are added, so they must be registered first.
using System.Collections.Generic;
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Entities.Static;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Factory.Transports;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Localization;

namespace Mafi.Core.Research
{
    public class ResearchNodeProtoBuilder
    {
        private readonly ProtosDb m_protosDb;

        public ResearchNodeProtoBuilder(ProtosDb protosDb)
        {
            m_protosDb = protosDb;
        }

        public ProtosDb ProtosDb => m_protosDb;

        public State Start(string name, ResearchNodeProto.ID id, int costMonths, string translationComment = null)
            => new State(m_protosDb, name, id, costMonths);

        public State Start(LocStrFormatted name, ResearchNodeProto.ID id, int costMonths)
            => new State(m_protosDb, name.Value, id, costMonths);

        public class State
        {
            private readonly ProtosDb m_protosDb;
            private readonly string m_name;
            private readonly ResearchNodeProto.ID m_id;
            private readonly int m_costMonths;
            private string m_description = "";
            private Vector2i m_gridPosition;
            private readonly List<ResearchNodeProto> m_parents = new List<ResearchNodeProto>();
            private readonly List<Proto> m_protosToUnlock = new List<Proto>();
            private readonly List<Proto> m_requiredProtos = new List<Proto>();
            private readonly List<string> m_icons = new List<string>();
            private int m_vehicleCapIncrease;
            private bool m_requiresSpacePoints;

            internal State(ProtosDb protosDb, string name, ResearchNodeProto.ID id, int costMonths)
            {
                m_protosDb = protosDb;
                m_name = name;
                m_id = id;
                m_costMonths = costMonths;
            }

            public ProtosDb ProtosDb => m_protosDb;

            public State Description(string description, string translationComment = null)
            {
                m_description = description;
                return this;
            }

            public State Description(LocStr description) => Description(description.TranslatedString);

            public State SetGridPosition(Vector2i position)
            {
                m_gridPosition = position;
                return this;
            }

            public State SetGridPosition(int x, int y) => SetGridPosition(new Vector2i(x, y));

            public State AddParents(params ResearchNodeProto[] parents)
            {
                m_parents.AddRange(parents);
                return this;
            }

            /// <summary>Adds a proto of the given type to unlock; it must be registered.</summary>
            public State AddProtoToUnlock<T>(Proto.ID id) where T : Proto
            {
                m_protosToUnlock.Add(m_protosDb.GetOrThrow<T>(id));
                return this;
            }

            public State AddTransportToUnlock(StaticEntityProto.ID id) => AddProtoToUnlock<TransportProto>(id);

            public State AddLayoutEntityToUnlock(StaticEntityProto.ID id) => AddProtoToUnlock<Proto>(id);

            public State AddMachineToUnlock(MachineProto.ID id, bool duplicateProductsForRecycling = false) => AddProtoToUnlock<Mafi.Core.Entities.Static.Layout.LayoutEntityProto>(id);

            public State AddRecipeToUnlock(RecipeProto.ID id, bool hideInUi = false) => AddProtoToUnlock<RecipeProto>(id);

            public State AddAllRecipesOfMachineToUnlock(MachineProto.ID id)
            {
                m_protosToUnlock.AddRange(m_protosDb.GetOrThrow<MachineProto>(id).Recipes);
                return this;
            }

            public State AddProductToUnlock(ProductProto.ID id) => AddProtoToUnlock<ProductProto>(id);

            public State AddVehicleToUnlock(DynamicEntityProto.ID id) => AddProtoToUnlock<Proto>(id);

            public State AddTechnologyToUnlock(TechnologyProto.ID id, bool hideInUi = false) => AddProtoToUnlock<TechnologyProto>(id);

            public State AddRequiredProto(Proto.ID id)
            {
                m_requiredProtos.Add(m_protosDb.GetOrThrow<Proto>(id));
                return this;
            }

            public State AddVehicleCapIncrease(int count, string iconPath)
            {
                m_vehicleCapIncrease += count;
                m_icons.Add(iconPath);
                return this;
            }

            public State AddIcon(string iconPath)
            {
                m_icons.Add(iconPath);
                return this;
            }

            public State AddProductIcon(ProductProto.ID id)
            {
                m_icons.Add(m_protosDb.GetOrThrow<ProductProto>(id).Graphics.IconPath);
                return this;
            }

            public State SetRequireSpacePoints()
            {
                m_requiresSpacePoints = true;
                return this;
            }

            public ResearchNodeProto BuildAndAdd()
            {
                var node = new ResearchNodeProto(m_id, Proto.CreateStr(m_id, m_name, m_description))
                {
                    ResearchDuration = m_costMonths.Months(),
                    GridPosition = m_gridPosition,
                    Parents = m_parents.ToImmutableArray(),
                    ProtosToUnlock = m_protosToUnlock.ToImmutableArray(),
                    RequiredProtos = m_requiredProtos.ToImmutableArray(),
                    VehicleCapIncrease = m_vehicleCapIncrease,
                    RequiresSpacePoints = m_requiresSpacePoints,
                    Icons = m_icons.ToImmutableArray(),
                };
                return m_protosDb.Add(node);
            }
        }
    }
}
