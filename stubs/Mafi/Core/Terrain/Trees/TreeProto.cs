// Stand-in for the game's prototypes (not the game's code): a kind of tree.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Terrain.Trees
{
    public class TreeProto : Proto
    {
        /// <summary>The distance kept to the next tree, in tiles.</summary>
        public readonly int SpacingToOtherTree;
        /// <summary>What a fully grown tree gives when cut.</summary>
        public readonly ProductQuantity ProductWhenHarvested;
        public readonly string IconPath;
        private readonly Duration m_maxAge;

        public TreeProto(ID id, Str strings, int spacingToOtherTree, ProductQuantity productWhenHarvested, Duration maxAge, string iconPath)
            : base(id, strings)
        {
            SpacingToOtherTree = spacingToOtherTree;
            ProductWhenHarvested = productWhenHarvested;
            m_maxAge = maxAge;
            IconPath = iconPath;
        }

        /// <summary>How long the tree takes to grow fully.</summary>
        public Duration GetTreeMaxAge() => m_maxAge;
    }
}
