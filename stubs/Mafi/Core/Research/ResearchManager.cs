// Stand-in for the game (not the game's code): research; which nodes are researched.
using System.Collections.Generic;
using Mafi.Collections;

namespace Mafi.Core.Research
{
    public class ResearchManager
    {
        private readonly Lyst<ResearchNode> m_researchedNodes = new Lyst<ResearchNode>();

        public IEnumerable<ResearchNode> ResearchedNodes => m_researchedNodes;
    }
}
