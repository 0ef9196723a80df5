// Stand-in for the game (not the game's code): research; which nodes are researched, and a node for
// each research node proto, linked to its parents and children, made when first asked for.
using System.Collections.Generic;
using System.Linq;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Research
{
    public class ResearchManager
    {
        private readonly Lyst<ResearchNode> m_researchedNodes = new Lyst<ResearchNode>();
        private readonly ProtosDb m_protosDb;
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
                m_researchedNodes.Add(node);
        }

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
