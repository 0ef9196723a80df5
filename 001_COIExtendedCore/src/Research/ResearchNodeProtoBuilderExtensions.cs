using System;
using System.Linq;
using Mafi;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Fleet;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;

namespace COIExtended.Core.Research
{
    /// <summary>
    /// Research helpers that the game's builder lacks: grid positions as tuples, ship parts as
    /// unlocks, descriptions taken from the unlocked proto, and removing or re-linking nodes of
    /// the base tree. Parents are kept in each node's private m_parents list, so that is what the
    /// node helpers edit.
    /// </summary>
    public static class ResearchNodeProtoBuilderExtensions
    {
        private const string PARENTS_FIELD = "m_parents";

        public static ResearchNodeProtoBuilder.State SetGridPosition(this ResearchNodeProtoBuilder.State state, (int X, int Y) position)
            => state.SetGridPosition(new Vector2i(position.X, position.Y));

        public static ResearchNodeProtoBuilder.State AddShipPartToUnlock(this ResearchNodeProtoBuilder.State state, FleetEntityPartProto.ID partId)
            => state.AddProtoToUnlock<FleetEntityPartProto>(partId);

        public static ResearchNodeProtoBuilder.State UseDescriptionFrom(this ResearchNodeProtoBuilder.State state, MachineProto.ID protoId)
            => state.useDescriptionOf(protoId);

        public static ResearchNodeProtoBuilder.State UseDescriptionFrom(this ResearchNodeProtoBuilder.State state, StaticEntityProto.ID protoId)
            => state.useDescriptionOf(protoId);

        public static ResearchNodeProtoBuilder.State UseDescriptionFrom(this ResearchNodeProtoBuilder.State state, TechnologyProto.ID protoId)
            => state.useDescriptionOf(protoId);

        private static ResearchNodeProtoBuilder.State useDescriptionOf(this ResearchNodeProtoBuilder.State state, Proto.ID protoId)
            => state.Description(state.ProtosDb.GetOrThrow<Proto>(protoId).Strings.DescShort);

        /// <summary>
        /// Removes the node and takes it out of the parents of every node that lists it, so that
        /// a node rebuilt under the same id can be added. Throws if the node is not registered.
        /// </summary>
        public static ResearchNodeProto RemoveResearchNodeAndParentReferencesOrThrow(this ProtosDb protosDb, ResearchNodeProto.ID nodeId)
        {
            var removed = protosDb.RemoveOrThrow(nodeId) as ResearchNodeProto
                          ?? throw new InvalidOperationException($"Proto '{nodeId}' is not a research node.");
            foreach (ResearchNodeProto node in protosDb.All<ResearchNodeProto>())
                node.GetPrivateField<Lyst<ResearchNodeProto>>(PARENTS_FIELD).RemoveAll(parent => parent.Id == nodeId);
            return removed;
        }

        /// <summary>Adds the parents to the child node, each at most once. Throws if any node is not registered.</summary>
        public static void AddParentsToChildResearchNode(this ProtosDb protosDb, ResearchNodeProto.ID childId, ImmutableArray<ResearchNodeProto.ID> parentIds)
        {
            var child = protosDb.GetOrThrow<ResearchNodeProto>(childId);
            var parents = child.GetPrivateField<Lyst<ResearchNodeProto>>(PARENTS_FIELD);
            foreach (ResearchNodeProto.ID parentId in parentIds)
            {
                var parent = protosDb.GetOrThrow<ResearchNodeProto>(parentId);
                if (!parents.Contains(parent))
                    parents.Add(parent);
            }
        }
    }
}
