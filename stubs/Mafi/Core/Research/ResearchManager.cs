// Stand-in for the game (not the game's code): research; which nodes are researched, and a node for
// each research node proto, linked to its parents and children, made when first asked for. A save
// keeps the ids of the researched nodes.
using System.Collections.Generic;
using System.Linq;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Prototypes;
using Mafi.Serialization;

namespace Mafi.Core.Research
{
    [GenerateSerializer]
    public class ResearchManager
    {
        [DoNotSave]
        private Lyst<ResearchNode> m_researchedNodes = new Lyst<ResearchNode>();
        private readonly Lyst<string> m_researchedIds = new Lyst<string>();
        private readonly ProtosDb m_protosDb;
        [DoNotSave]
        private ImmutableArray<ResearchNode>? m_allNodes;

        public ResearchManager(ProtosDb protosDb)
        {
            m_protosDb = protosDb;
        }

        public IEnumerable<ResearchNode> ResearchedNodes => m_researchedNodes;

        /// <summary>The node's research is done (the host finishes it for the player).</summary>
        public void MarkResearched(ResearchNode node)
        {
            if (!m_researchedNodes.Contains(node))
            {
                m_researchedNodes.Add(node);
                m_researchedIds.Add(node.Proto.Id.Value);
            }
        }

        /// <summary>The loaded game's nodes that were researched in the save.</summary>
        [InitAfterLoad(InitPriority.Normal)]
        private void restoreResearched()
            => m_researchedNodes = AllNodes.Where(n => m_researchedIds.Contains(n.Proto.Id.Value)).ToLyst();

        public ImmutableArray<ResearchNode> AllNodes => m_allNodes ??= createNodes();

        private ImmutableArray<ResearchNode> createNodes()
        {
            var nodes = m_protosDb.All<ResearchNodeProto>().ToDictionary(p => p, p => new ResearchNode(p));
            foreach (ResearchNode node in nodes.Values)
                foreach (ResearchNodeProto parent in node.Proto.Parents)
                    if (nodes.TryGetValue(parent, out ResearchNode parentNode))
                    {
                        node.Parents.Add(parentNode);
                        parentNode.Children.Add(node);
                    }
            return nodes.Values.ToImmutableArray();
        }
    }
}
